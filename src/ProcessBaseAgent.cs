/*
 * Routes image-processing actions from the process screen to an ImageProcessControl through
 * BusinessLogic, choosing the behaviour from a mode set beforehand. The three modes are raw
 * acquisition, reprocess saved as a new image, and reprocess replacing the original. Callers set
 * the parameter and the mode before ReadImage, AcceptImage or RejectImage. Each accept or reject
 * writes a system log entry and tells MessageExchange whether the next step is Exam or Review. The
 * virtual members let subclasses replace single steps.
 */
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC.UI;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// ProcessBase agent是Process界面上面的操作(Software)到影像控件(GIMP)之前的逻辑处理
    /// 处理内容：
    /// * 操作逻辑
    /// * 参数校验
    /// * 转换Profiler操作
    /// * Reprocess New/Delete
    /// </summary>
    public class ProcessBaseAgent
    {
        public ProcessBaseAgent(ImageProcessControl imageProc)
        {
            _imageProc = imageProc;
        }

        internal enum ProcessMode
        {
            Raw,
            ReprocessSaveAsNew,
            ReprocessRejectOriginal
        }

        /// <summary>
        /// Null until SetProcessParameter is called; the Raw and RejectOriginal paths read its
        /// LocalImage.
        /// </summary>
        private BELROREL_PROCESS_PARAMETER m_ProcessParameter;
        /// <summary>
        /// Starts as Raw, the enum's first and default member, until one of the Set...Mode methods
        /// is called.
        /// </summary>
        private ProcessMode mode;

        public void SetProcessParameter(BELROREL_PROCESS_PARAMETER processParameter)
        {
            m_ProcessParameter = processParameter;
        }

        public void SetRawProcessMode()
        {
            mode = ProcessMode.Raw;
        }

        public void SetReprocessSaveAsNewMode()
        {
            mode = ProcessMode.ReprocessSaveAsNew;
        }

        public void SetReprocessRejectOriginalMode()
        {
            mode = ProcessMode.ReprocessRejectOriginal;
        }

        #region BaseProcess operation methods.
        /// <summary>
        /// Raw mode reads raw detector data; both reprocess modes read an existing DICOM image.
        /// </summary>
        public virtual void ReadImage()
        {
            switch (mode)
            {
                case ProcessMode.Raw:
                    BusinessLogic.ReadRawImage(m_ProcessParameter, _imageProc.ReadRawImage);
                    break;

                case ProcessMode.ReprocessSaveAsNew:
                case ProcessMode.ReprocessRejectOriginal:
                    BusinessLogic.ReadDcmImage(m_ProcessParameter, _imageProc.ReadDcmImage);
                    break;
            }
        }

        /// <summary>
        /// Raw accepts the image and goes to Exam. SaveAsNew saves the update and goes to Review.
        /// RejectOriginal saves a new image in place of the original and passes the resulting local
        /// image on to Exam.
        /// </summary>
        public virtual void AcceptImage()
        {
            switch (mode)
            {
                case ProcessMode.Raw:
                    BusinessLogic.AcceptRawImage(m_ProcessParameter.LocalImage, _imageProc.AcceptRawImage);
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060039", "On Process to Exam", "On Process to Exam", null, null, null));
                    MessageExchange.NextStep("Process","Exam");
                    break;

                case ProcessMode.ReprocessSaveAsNew:
                    BusinessLogic.ImageSave(_imageProc.UpdateDcmImage);
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060040", "On Process to Review", "On Process to Review", null, null, null));
                    MessageExchange.NextStep("Process", "Review");
                    break;

                case ProcessMode.ReprocessRejectOriginal:
                    var localImage =  BusinessLogic.ImageReprocessRejectOriginal(m_ProcessParameter.LocalImage,_imageProc.ImageSaveAs);
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060039", "On Process to Exam", "On Process to Exam", null, null, null));
                    MessageExchange.NextStep("Process", "Exam", localImage);
                    break;
            }         
        }

        /// <summary>
        /// The reason is used only in Raw mode. Both reprocess modes discard the reprocessing and
        /// return to Review or Exam, the same step that AcceptImage would reach.
        /// </summary>
        public virtual void RejectImage(string reason=null)
        {
            switch (mode)
            {
                case ProcessMode.Raw:
                    BusinessLogic.RejectRawImage(m_ProcessParameter.LocalImage, reason, _imageProc.RejectRawImage);
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060039", "On Process to Exam", "On Process to Exam", null, null, null));
                    MessageExchange.NextStep("Process", "Exam");
                    break;

                case ProcessMode.ReprocessSaveAsNew:
                    BusinessLogic.DiscardReprocess(_imageProc.DiscardReprocess);
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060040", "On Process to Review", "On Process to Review", null, null, null));
                    MessageExchange.NextStep("Process", "Review");
                    break;

                case ProcessMode.ReprocessRejectOriginal:
                    BusinessLogic.DiscardReprocess(_imageProc.DiscardReprocess);
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060039", "On Process to Exam", "On Process to Exam", null, null, null));
                    MessageExchange.NextStep("Process", "Exam");
                    break;
            }
        }

        /// <summary>
        /// Ignores the mode and always reads and accepts as raw. It writes no log entry and
        /// requests no step change.
        /// </summary>
        public virtual void AutoAcceptImage()
        {
            BusinessLogic.ReadRawImage(m_ProcessParameter, _imageProc.ReadRawImage);
            BusinessLogic.AcceptRawImage(m_ProcessParameter.LocalImage, _imageProc.AcceptRawImage);
        }

        public virtual bool HasCustomSymphonyPermission
        {
            // Only the user levels "M" and "A" grant the permission, compared exactly and case
            // included.
            get { return (WorkFlow.Instance.CurrentUser.Userlevel == "M" || WorkFlow.Instance.CurrentUser.Userlevel == "A"); }
        }
        #endregion

        /// <summary>
        /// Removes leading and trailing whitespace; content must not be null.
        /// </summary>
        public virtual string VerifyImageMark(string content)
        {
            return content.Trim();
        }

        private readonly ImageProcessControl _imageProc;

        /// <summary>
        /// 图像显示时进行保存JPG(压缩方式)操作
        /// </summary>
        public int SaveImageDataJPG(string jpgImageFile)
        {
            // Returns the control's result code unchanged.
            return _imageProc.SaveImageDataJPG(jpgImageFile);
        }
    }
}
