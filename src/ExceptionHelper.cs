/*
 * Defines the business exceptions the workflow raises, each a subclass of BusinessException that
 * signals one broken rule by its type alone. The cases include no image, wrong selection, a locked
 * study, and stitching and calibration problems. Only OverLengthException and
 * InvalidCharacterException carry data, and DongleException is the only subclass that also accepts
 * a message.
 */
using System;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Both constructors are protected, so only subclasses can create it; catching
    /// BusinessException catches every condition below.
    /// </summary>
    public class BusinessException : Exception
    {
        protected BusinessException()
        {
        }

        protected BusinessException(string decrip)
            : base(decrip)
        {
        }
    }

    public class DongleException : BusinessException
    {
        public DongleException()
        {
        }

        public DongleException(string decrip)
            : base(decrip)
        {
        }
    }

    public class NoImageAvailableException : BusinessException
    {
    }

    public class NoSelectionException : BusinessException
    {
    }

    public class OverSelectionException : BusinessException
    {
    }

    public class NotOfSamePatientException : BusinessException
    {
    }

    public class StudyLockedException : BusinessException
    {
    }

    public class ExamRemoteStudyException : BusinessException
    {
    }

    public class OverLengthException : BusinessException
    {
        // 超的长度
        public readonly int Delta;

        /// <summary>
        /// Delta is stored as given; nothing here checks that it is positive.
        /// </summary>
        public OverLengthException(int delta)
        {
            Delta = delta;
        }
    }

    public class InvalidCharacterException : BusinessException
    {
        // 非法的字符
        public readonly char InvalidChar;

        public InvalidCharacterException(char invalid)
        {
            InvalidChar = invalid;
        }
    }

    public class InvalidAgeFormatException : BusinessException
    {
    }

    public class MarkOutOfShutterException : BusinessException
    {
    }

    public class PIDExistException : BusinessException
    {
    }

    public class LessThanTwoImageExceptionToStitch : BusinessException
    {
    }

    public class SelectedStitchImageToStitchException : BusinessException
    {
    }

    public class SelectedMoreThanOneStudyToStitchException : BusinessException
    {
    }

    public class NoOnlyOneStitchStudyException : BusinessException
    {
    }

    public class NoPreviewException : BusinessException
    {
    }

    public class WrongWorkstationException : BusinessException
    {
    }

    public class VerifyFileIsOpenException : BusinessException
    {
    }
    // 标定相关
    public class NoCalibrateLineException : BusinessException
    {
    }

    public class CalibratedLengthFormatException : BusinessException
    {
    }
}
