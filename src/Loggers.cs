/*
 * Holds one shared logger per concern, each obtained from CLoggerFactory by a .log file name and
 * created when the static class is first touched.
 */
using System;
using Belrorel.Library.CommonLib;
using System.Windows.Forms;

namespace Belrorel.Library.MVC
{
    public static class Loggers
    {
        /// <summary>
        /// These fields are assigned in declaration order during static initialization; if the
        /// factory throws for any of them, the class fails to initialize and every later access to
        /// any field raises TypeInitializationException.
        /// </summary>
        public static ILogger LogForOS = CLoggerFactory.getLogger("OS.log");
        public static ILogger LogForWorkFlow = CLoggerFactory.getLogger("Workflow.log");
        public static ILogger LogForException = CLoggerFactory.getLogger("Exception.log");
        public static ILogger LogForHardwareAgent = CLoggerFactory.getLogger("HardwareAgent.log");
        public static ILogger LogForDogCheck = CLoggerFactory.getLogger("CheckLicense.log");
        public static ILogger LogForDogMoniter = CLoggerFactory.getLogger("DogMoniter.log");
        public static ILogger LogForError = CLoggerFactory.getLogger("Error.log");
        public static ILogger LogForWarning = CLoggerFactory.getLogger("Warning.log");
        public static ILogger LogForOutputWarning = CLoggerFactory.getLogger("OutputWarning.log");
        public static ILogger LogForCommonMessage = CLoggerFactory.getLogger("CommonMessage.log");
        public static ILogger LogForDicomProxy = CLoggerFactory.getLogger("DicomProxy.log");
        public static ILogger LogForHardwareProxy = CLoggerFactory.getLogger("HardwareProxy.log");
        public static ILogger LogForCard2Proxy = CLoggerFactory.getLogger("Card2Proxy.log");
        public static ILogger LogForScreeningError = CLoggerFactory.getLogger("ScreeningError.log");
        public static ILogger LogForAuditAgent = CLoggerFactory.getLogger("AuditAgent.log");
        public static ILogger LogForImageProcess = CLoggerFactory.getLogger("ImageProcess.log");
    }
}
