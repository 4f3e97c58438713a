/*
 * Drives detector calibration through the hardware proxy and the shared HardwareAgent, and reports
 * progress to the UI through five callbacks supplied at construction. LoadCalibrationMode picks
 * the mode, Calibrate enters work mode, and Begin starts calibration and enables exposure.
 * GetImage, Accept or Reject then handle each exposure until the hardware reports no further step.
 * Save completes and End aborts, and both leave work mode and notify the UI. calibrationMode is
 * the only mutable field, and SaveParameter separately writes reference KV, MA and MS values into
 * the panel configuration file.
 */
using System;
using System.Text;
using DROCService.Contract;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.HardWare;
using Belrorel.Library.MVC.Model;
using PureMVC.Interfaces;

namespace Belrorel.Library.MVC
{
    public class CalibrationAgent
    {
        #region fields
        private const string strLogSource = "DROC.DetectorCalibration";
        /// <summary>
        /// Set only by LoadCalibrationMode and passed to HW_BeginCalibration; it stays null if
        /// Begin runs before a successful load.
        /// </summary>
        private string calibrationMode;
        private readonly Action<string> UpdateUICalibrationMode;
        private readonly Action<string> UpdateUICalibrationStep;
        private readonly Action InformUICalibrationBegan;
        private readonly Action<string> InformUICalibrationCanSaveNow;
        private readonly Action InformUICalibrationEnd;

        /// <summary>
        /// Fetched once per instance from the facade with as, so it is null if no HardwareProxy is
        /// registered, and every hardware call below would then throw.
        /// </summary>
        private readonly HardwareProxy m_HwProxy = MyFacade.getInstance().RetrieveProxy(HardwareProxy.NAME) as HardwareProxy;
        #endregion
        #region ctor
        public CalibrationAgent(Action<string> updateUiCalibrationMode, Action<string> updateUiCalibrationStep, Action informUiCalibrationBegan,
                                     Action<string> informUiCalibrationCanSaveNow, Action informUiCalibrationEnd)
        {
            UpdateUICalibrationMode = updateUiCalibrationMode;
            UpdateUICalibrationStep = updateUiCalibrationStep;
            InformUICalibrationBegan = informUiCalibrationBegan;
            InformUICalibrationCanSaveNow = informUiCalibrationCanSaveNow;
            InformUICalibrationEnd = informUiCalibrationEnd;
        }
        #endregion
        #region public methods
        public void Calibrate()
        {
            PrepareProcess();
        }
        public void Begin()
        {
            BeginProcess();
        }

        public void GetImage()
        {
            GetImageProcess();
        }

        /// <summary>
        /// When HW_GetCalibrationStep returns true, the builder holds the next step for the UI.
        /// False means no steps remain, and whatever text was filled goes to the can-save callback
        /// instead. Unlike Accept, this fetches the step without confirming an exposure.
        /// </summary>
        public void GetNextStep()
        {
            StringBuilder sbNextStep = new StringBuilder();
            Loggers.LogForHardwareAgent.info("GetCalibrationStep -> HW", strLogSource);
            if (m_HwProxy.HW_GetCalibrationStep(sbNextStep))
            {
                UpdateUICalibrationStep(sbNextStep.ToString());
            }
            else
            {
                Loggers.LogForHardwareAgent.info("Detector calibration finished", strLogSource);
                InformUICalibrationCanSaveNow(sbNextStep.ToString());
            }
        }

        /// <summary>
        /// Confirms the exposure only; unlike Accept, it neither fetches the next step nor
        /// re-enables exposure.
        /// </summary>
        public void ConfirmCalibrationExp()
        {
            Loggers.LogForHardwareAgent.info("ConfirmCalExposure -> HW", strLogSource);
            m_HwProxy.HW_ConfirmCalExposure();
        }

        public void Accept()
        {
            AcceptProcess();
        }

        public void Reject()
        {
            RejectProcess();
        }

        public void Save()
        {
            SaveProcess();
        }

        public void End()
        {
            EndProcess();
        }

        /// <summary>
        /// Keeps the first entry of a semicolon list: "A;B" and "A;" both give "A", while "A" stays
        /// "A". If the hardware call returns false, calibrationMode and the UI are left unchanged.
        /// </summary>
        public void LoadCalibrationMode()
        {
            StringBuilder sbCalMode = new StringBuilder();
            Loggers.LogForHardwareAgent.info("LoadCalibrationModes -> HW", strLogSource);
            if (m_HwProxy.HW_LoadCalibrationModes(sbCalMode))
            {
                string[] tmp = sbCalMode.ToString().Split(';');
                calibrationMode = tmp.Length > 1 ? tmp[0] : sbCalMode.ToString();
                UpdateUICalibrationMode(calibrationMode);
            }
        }

        /// <summary>
        /// The panel key is nPanelIndex minus one as text, so panel 1 maps to "0", and
        /// nCalibrationIndex indexes refrenceCals directly. obj needs at least three entries, read
        /// as KV, MA and MS. The file watcher is stopped before saving and reset afterwards; if
        /// SavePanelOprConf throws, the reset is not reached.
        /// </summary>
        public void SaveParameter(BELROREL_CALIB_INFO sender, string[] obj)
        {
            PanelOprConf panelOprConfigs = ConfigManager.PanelOprConf;
            string iDetectorType = (sender.nPanelIndex - 1).ToString();
            int iCalibratIndex = sender.nCalibrationIndex;

            panelOprConfigs[iDetectorType].panelsCalibration.refrenceCals[iCalibratIndex].KV = obj[0].ToString();
            panelOprConfigs[iDetectorType].panelsCalibration.refrenceCals[iCalibratIndex].MA = obj[1].ToString();
            panelOprConfigs[iDetectorType].panelsCalibration.refrenceCals[iCalibratIndex].MS = obj[2].ToString();
            ConfigManager.StopFileWatcher();
            Loggers.LogForWorkFlow.info(string.Format("Detector Calibration Save Parameter:DetectorType: {0},CalibratIndex: {1},KV: {2},MA:{3},MS: {4}", iDetectorType, iCalibratIndex, obj[0].ToString(), obj[1].ToString(), obj[2].ToString()), strLogSource);
            ConfigManager.SavePanelOprConf();
            ConfigManager.ResetFileWatcher();
        }

        #endregion
        #region private methods
        /// <summary>
        /// Enters work mode with BeginCalibretion false; only BeginProcess sets it true.
        /// </summary>
        private void PrepareProcess()
        {
            HardwareAgent.Instance.BeginCalibretion = false;
            HardwareAgent.Instance.BeginWorkMode();
        }
        /// <summary>
        /// The flag is set before the workstation check, so when nWorkStation is 2 the exception
        /// leaves BeginCalibretion true with no hardware call made. The first step is read without
        /// checking the return value, and exposure mode 0 is set. Exposure is enabled only while
        /// the detector communicates, and the began callback comes last.
        /// </summary>
        private void BeginProcess()
        {
            HardwareAgent.Instance.BeginCalibretion = true;
            if (WorkFlow.Instance.CurrentTechnical.nWorkStation == 2)
            {
                throw new WrongWorkstationException();
            }
            Loggers.LogForHardwareAgent.info("BeginCalibration -> HW", strLogSource);
            m_HwProxy.HW_BeginCalibration(calibrationMode);
            StringBuilder sbNextStep = new StringBuilder();
            Loggers.LogForHardwareAgent.info("GetCalibrationStep -> HW", strLogSource);
            m_HwProxy.HW_GetCalibrationStep(sbNextStep);
            UpdateUICalibrationStep(sbNextStep.ToString());
            Loggers.LogForHardwareAgent.info("SetExposureMode: 0 -> HW", strLogSource);
            m_HwProxy.HW_SetExposureMode(0);
            Loggers.LogForHardwareAgent.info(string.Format("Detector communication status: {0}", HardwareAgent.Instance.DetectorCommunicationStatus), strLogSource);
            if (HardwareAgent.Instance.DetectorCommunicationStatus)
            {
                HardwareAgent.Instance.EnableExpose();
            }

            InformUICalibrationBegan();
        }

        private void GetImageProcess()
        {
            Loggers.LogForHardwareAgent.info("BeginAcquireImage -> HW", strLogSource);
            m_HwProxy.HW_BeginAcquireImage();
        }

        /// <summary>
        /// Confirms the accepted exposure, then asks for the next step. If one remains, exposure
        /// mode 0 is set again and exposure is re-enabled when the detector communicates; otherwise
        /// the UI is told it can save. The exam freeze is cleared in both cases.
        /// </summary>
        private void AcceptProcess()
        {
            Loggers.LogForHardwareAgent.info("ConfirmCalExposure -> HW", strLogSource);
            m_HwProxy.HW_ConfirmCalExposure();
            StringBuilder sbNextStep = new StringBuilder();
            Loggers.LogForHardwareAgent.info("GetCalibrationStep -> HW", strLogSource);
            if (m_HwProxy.HW_GetCalibrationStep(sbNextStep))
            {
                Loggers.LogForHardwareAgent.info("SetExposureMode: 0 -> HW", strLogSource);
                m_HwProxy.HW_SetExposureMode(0);
                UpdateUICalibrationStep(sbNextStep.ToString());
                Loggers.LogForHardwareAgent.info(string.Format("Detector communication status: {0}", HardwareAgent.Instance.DetectorCommunicationStatus), strLogSource);
                if (HardwareAgent.Instance.DetectorCommunicationStatus)
                {
                    HardwareAgent.Instance.EnableExpose();
                }
            }
            else
            {
                Loggers.LogForHardwareAgent.info("Detector calibration finished", strLogSource);
                InformUICalibrationCanSaveNow(sbNextStep.ToString());
            }
            WorkFlow.Instance.bFreezeExamOperation = false;

        }

        /// <summary>
        /// Re-enables exposure when the detector communicates and clears the exam freeze, but
        /// fetches no new step, so the UI keeps the current one. The reject call goes through
        /// HardwareAgent and runs only when Calibration_CallFPDRejectProcess is yes.
        /// </summary>
        private void RejectProcess()
        {
            Loggers.LogForHardwareAgent.info("Reject detector calibration", strLogSource);
            Loggers.LogForHardwareAgent.info(string.Format("Detector communication status: {0}", HardwareAgent.Instance.DetectorCommunicationStatus), strLogSource);
            if (HardwareAgent.Instance.DetectorCommunicationStatus)
            {
                HardwareAgent.Instance.EnableExpose();
            }
            WorkFlow.Instance.bFreezeExamOperation = false;
            if (ConfigManager.WorkFlowConfig["Calibration_CallFPDRejectProcess"].Ex_IsYes())
            {
                HardwareAgent.Instance.HW_RejectCalExposure();
            }
            
        }

        /// <summary>
        /// Completes calibration, where EndProcess aborts it, and keeps the file watcher stopped
        /// through completion and exit; if either call throws, ResetFileWatcher is skipped.
        /// </summary>
        private void SaveProcess()
        {
            ConfigManager.StopFileWatcher();
            Loggers.LogForHardwareAgent.info("CompleteCalibration -> HW", strLogSource);
            m_HwProxy.HW_CompleteCalibration();
            ExitCalibration();
            ConfigManager.ResetFileWatcher();
        }

        private void EndProcess()
        {
            Loggers.LogForHardwareAgent.info("AbortCalibration -> HW", strLogSource);
            m_HwProxy.HW_AbortCalibration();
            ExitCalibration();
        }

        /// <summary>
        /// Shared by Save and End: disables exposure, leaves the work mode entered by Calibrate,
        /// then tells the UI calibration ended.
        /// </summary>
        private void ExitCalibration()
        {
            HardwareAgent.Instance.DisableExpose();
            HardwareAgent.Instance.EndWorkMode();
            InformUICalibrationEnd();
        }
        #endregion
    }
}
