/*
 * Processes one DICOM image with the image-processing control. Read opens the first file in the
 * parameter's list, points the control at that file's folder and at the workstation's parameter
 * file, and copies exposure values from the header into CurrentTechnical. Save writes through the
 * control. If UpdateTechnicalParam was called since the last Save, SaveAs or Cancel, it also
 * rereads the saved header and updates the view record. Each of those three calls clears the
 * control's processing parameters and resets the flag. DualEnergySave looks for a sibling file
 * whose name ends in "B" and opens and saves it the same way.
 */
using System;
using System.IO;
using System.Reflection;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using ImageProc;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Dcm图像处理代理类
    /// </summary>
    public class DcmImageAgent : BaseImageAgent
    {
        /// <summary>
        /// 编辑后进行跳转下个界面的标志
        /// </summary>
        bool mEditPostAPR;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="parameter"></param>
        public DcmImageAgent(ImageProcControl ctrl, BELROREL_PROCESS_PARAMETER parameter)
            : base(ctrl, parameter)
        {

        }

        /// <summary>
        /// 打开图像
        /// </summary>
        public override void Read()
        {
            Loggers.LogForWorkFlow.info("Open Image...", strLogSource);

            string imageStoragePath = GetImageStoragePath();
            Loggers.LogForWorkFlow.info(string.Format("SetFilePath -> Image: {0}", imageStoragePath), strLogSource);
            // All four paths passed to the control are the folder of the first image.
            m_ImgProcCtrl.SetFilePath(imageStoragePath, imageStoragePath, imageStoragePath, imageStoragePath);
            Loggers.LogForWorkFlow.info("OpenDicomFile -> Image...", strLogSource);
            Loggers.LogForWorkFlow.info(string.Format("Image file: {0}", m_ProcessParameter.ImageFileList[0]), strLogSource);
            // Only the first list entry is opened. An empty list throws here.
            m_ImgProcCtrl.OpenDicomFile(m_ProcessParameter.ImageFileList[0]);

            Loggers.LogForWorkFlow.info("OpenDicomFile -> Image done", strLogSource);

            UpdatePatientName();

            Loggers.LogForWorkFlow.info(string.Format("Workstation: {0}", m_ImgProcCtrl.WorkStation), strLogSource);
            // WorkStation is read from the control only after the file is opened, and it selects
            // the parameter file.
            string parameterFile = ConfigManager.GetImgProcParameterFileByWorkstation(m_ImgProcCtrl.WorkStation);
            Loggers.LogForWorkFlow.info(string.Format("SetImageProParamXMLFilename -> Image: {0}", parameterFile), strLogSource);
            m_ImgProcCtrl.SetImageProParamXMLFilename(parameterFile);

            //get technical
            var view = new BELROREL_VIEW();
            // Only the view record is filled from the header; the other targets are null.
            DicomDataSet.ReadFile(m_ProcessParameter.ImageFileList[0], null, null, view, null);
            // Replaces any technical values left from an earlier image.
            m_ProcessParameter.CurrentTechnical = new BELROREL_CURRENT_TECHNICAL
            {
                nKVP = view.KVP,
                fmA = view.MA,
                fmS = view.MS,
                fFMA = view.MAS,
                fDAP = view.DAP
            };
        }

        /// <summary>
        /// 保存: the processed image replaces the opened file; after a post-APR edit the view
        /// record is rebuilt from the saved header.
        /// </summary>
        public override string Save()
        {
            Loggers.LogForWorkFlow.info("UpDateImageProcess -> Image...", strLogSource);
            string filePath = m_ImgProcCtrl.UpDateImageProcess();
            Loggers.LogForWorkFlow.info(String.Format("Saved Image: {0}", filePath), strLogSource);
            // The view record is updated only when the saved file exists and the technical
            // parameters were edited.
            if (File.Exists(filePath) && mEditPostAPR)
            {
                BELROREL_VIEW view = new BELROREL_VIEW();
                DicomDataSet.ReadFile(filePath, null, null, view, null);
                Loggers.LogForWorkFlow.info(String.Format("Edit POSTAPR. UpdateView -> DB: {0}", view.SeriesInstanceUID), strLogSource);
                m_ViewProxy.UpdateView(view);
            }
            Loggers.LogForWorkFlow.debug("ClearProcessParm -> Image", strLogSource);
            m_ImgProcCtrl.ClearProcessParm();
            // Reset whether or not the view update ran, so each edit affects one save only.
            mEditPostAPR = false;
            return filePath;
        }

        /// <summary>
        /// 另存: the processed image is written as a new instance under a new SOP UID; the opened
        /// file stays.
        /// </summary>
        public override string SaveAs()
        {
            string sopUid = "";
            // The UID is filled in through the ref argument, and the new file is written under it.
            m_DicomProxy.DCM_CreateUId(ref sopUid);
            Loggers.LogForWorkFlow.info(String.Format("SaveAsImageProcess -> Image: {0}", sopUid), strLogSource);
            string filePath = m_ImgProcCtrl.SaveAsImageProcess(sopUid);
            Loggers.LogForWorkFlow.debug("ClearProcessParm -> Image", strLogSource);
            m_ImgProcCtrl.ClearProcessParm();
            mEditPostAPR = false;
            return filePath;
        }

        /// <summary>
        /// 技术参数已编辑: the next Save takes the view record from the saved header.
        /// </summary>
        public override void UpdateTechnicalParam()
        {
            mEditPostAPR = true;
        }

        /// <summary>
        /// 取消
        /// </summary>
        public override void Cancel(params string[] reason)
        {
            // Writes a system log entry before switching steps.
            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060039", "On Process to Exam", "On Process to Exam", null, null, null));

            // The workflow moves from Process to Review before the control's parameters are
            // cleared.
            MessageExchange.NextStep("Process", "Review", "Process");

            Loggers.LogForWorkFlow.debug("ClearProcessParm -> Image", strLogSource);
            m_ImgProcCtrl.ClearProcessParm();

            UpdatePatientName();

            mEditPostAPR = false;
        }

        /// <summary>
        /// 获取当PC+II同时执行处理,先处理PC再处理II
        /// </summary>
        public void ReadProcess()
        {
            MessageExchange.NextStep("Process", "Process", null);
        }

        /// <summary>
        /// 获取当前DCM图像的存储路径
        /// </summary>
        /// <returns></returns>
        public override string GetImageStoragePath()
        {
            try
            {
                // Throws when the first image is missing. The catch below wraps it with this
                // method's name and keeps it as the inner exception.
                string fileName = m_ProcessParameter.ImageFileList[0];
                if (!File.Exists(fileName))
                {
                    throw new Exception(string.Format("{0} not exist!", fileName));
                }
                // Keeps the trailing separator, e.g. /img/a.dcm gives /img/.
                return fileName.Substring(0, fileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("{0} failed!", MethodBase.GetCurrentMethod().Name), ex);
            }
        }

        /// <summary>
        /// 双能减影对图像进行保存
        /// </summary>
        /// <returns></returns>
        public override string DualEnergySave()
        {
            Loggers.LogForWorkFlow.info("................................Dual Energy ExImage Process.....................................................", strLogSource);

            // The name is placed in the folder of the first image.
            string fileName = Path.Combine(Path.GetDirectoryName(m_ProcessParameter.ImageFileList[0]) ?? string.Empty,
                Path.GetFileNameWithoutExtension(m_ProcessParameter.ImageFileList[0]) + "B.dcm");
            // When the B file is absent, nothing is processed.
            if (File.Exists(fileName))
            {
                Loggers.LogForWorkFlow.info(string.Format("Image file: {0}", fileName), strLogSource);
                DualEnergyImageProcess(fileName);
            }

            // Returns "1" whether or not a B file was found.
            return "1";
        }

        private void DualEnergyImageProcess(string dcmpath)
        {
            Loggers.LogForWorkFlow.info("OpenDicomFile -> Image...", strLogSource);
            // The dual-energy image at dcmpath is what gets opened and saved.
            m_ImgProcCtrl.OpenDicomFile(dcmpath);
            Loggers.LogForWorkFlow.info("OpenDicomFile -> Image done", strLogSource);

            // The name shown is refreshed for the B image.
            UpdatePatientName();

            Loggers.LogForWorkFlow.info(string.Format("Workstation: {0}", m_ImgProcCtrl.WorkStation), strLogSource);
            string parameterFile = ConfigManager.GetImgProcParameterFileByWorkstation(m_ImgProcCtrl.WorkStation);
            Loggers.LogForWorkFlow.info(string.Format("SetImageProParamXMLFilename -> Image: {0}", parameterFile), strLogSource);
            m_ImgProcCtrl.SetImageProParamXMLFilename(parameterFile);

            // Uses and then resets the same edit flag as a normal save, so a pending technical
            // edit is applied to the B image.
            Save();
        }

    }
}
