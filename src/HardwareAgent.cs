/*
 * Part of a PureMVC mediator that carries exam settings from configuration and the exam workflow
 * to the hardware proxy, and takes the workstation reported back by the hardware. The constructor
 * stores the proxy in a static field, so the static members (InitHardware, ExitHardware, SelectWS,
 * SetAPR, SetSID, SetFilter, SelectPP) depend on that constructor having run. Setting
 * CurrentWorkstation or CurrentPatientSize while the current view is not yet exposed re-sends
 * technique parameters, either through SetAPR or through SetDualEnergyInfoFromWork for dual-energy
 * studies. The stored workstation itself changes only in GEN_PARAM_WS, when the hardware reports
 * it. BeginWorkMode and EndWorkMode switch the work-mode flag and, when configured, the system
 * sleep setting.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.MVC.Controller;
using Belrorel.Library.MVC.Model;

namespace Belrorel.Library.MVC
{
    public partial class HardwareAgent : Mediator
    {
        /// <summary>
        /// Source tag passed to the log calls in this class.
        /// </summary>
        private const string strLogSource = "HardwareAgent";

        public static HardwareAgent Instance { get { return _instance; } }

        /// <summary>
        /// Captured from ConfigManager.DROCUMResource when the agent is created; the collimator
        /// formats below read the same resource directly.
        /// </summary>
        private Belrorel.Library.DataModel.XmlEntity.AppSettingClass DR = ConfigManager.DROCUMResource;

        public bool MessageHardWareStatus = true;

        /// <summary>
        /// Static, yet set in the instance constructor, so the static hardware calls need an agent
        /// to exist before they are used.
        /// </summary>
        private static Belrorel.Library.MVC.Model.HardwareProxy m_HwProxy;

        /// <summary>
        /// Starts true; ResetTooLowStatus recomputes it from the detector battery status.
        /// </summary>
        private bool mAllowExpose = true;
        /// <summary>
        /// While true, OnHWWorkModeChanged drops HWWorkModeChanged notifications.
        /// </summary>
        private bool mDeviceInfoExpDisable;
        private bool mDeviceInWarning;

        /// <summary>
        /// Two label lines with {0} and {1} as centimetre values: cross first here, long first
        /// below. With 35 and 43 this one yields the cross label, "35CM", a line break, then the
        /// long label and "43CM".
        /// </summary>
        private string mCollimatorInfoCorssFisrtFormat = ConfigManager.DROCUMResource["Exam_Lable_Collimator_Cross"] + "{0}CM\r\n" + ConfigManager.DROCUMResource["Exam_Lable_Collimator_Long"] + "{1}CM";
        private string mCollimatorInfoLongFirstFormat = ConfigManager.DROCUMResource["Exam_Lable_Collimator_Long"] + "{0}CM\r\n" + ConfigManager.DROCUMResource["Exam_Lable_Collimator_Cross"] + "{1}CM";

        private System.Timers.Timer m_WarningTimer;
        private bool m_Dual_Acq_ZeroImage = false;

        public Action<bool> HWWorkModeChanged;

        /// <summary>
        /// -1 until the hardware reports a workstation through GEN_PARAM_WS; the CurrentWorkstation
        /// setter never writes it.
        /// </summary>
        private int _currentWorkstation = -1;
        public event Action<int> CurrentWorkstationChanged;

        public bool HwStatus = true;

        public string CurrentDeviceWarning = "";
        public string CurrentDeviceError = "";
        public string CurrentDeviceWarningError = string.Empty;
        public string CurrentDisExpInfo = string.Empty;
        private string CurrentSequence = "";

        private BELROREL_EXPOSURESTYLE _currentExposureMode = BELROREL_EXPOSURESTYLE.BELROREL_AEC;

        private string _currentPatientSize;
        public event Action<string> CurrentPatientSizeChanged;

        public bool BeginCalibretion = false;

        public string CurrentDeviceInfo;
        private bool CurrentHWStatusReady;
        private float _currentAECDose;

        /// <summary>
        /// One flag per AEC chamber, all starting false.
        /// </summary>
        private readonly Dictionary<AECChamber, bool> states = new Dictionary<AECChamber, bool>
        {
            { AECChamber.Left, false },
            { AECChamber.Middle, false },
            { AECChamber.Right, false }
        };

        /// <summary>
        /// Generator, tube and detector readings stay at -1 until values are received; the _B
        /// fields hold the second panel's readings.
        /// </summary>
        public int CurrentGeneratorBattery = -1;
        public int CurrentTubeHu = -1;
        public int CurrentGenHU = -1;

        public int CurrentDetectorBattery = -1;
        public int CurrentDetectorBattery_B = -1;

        public int CurrentDetectorWifi = -1;
        public int CurrentDetectorWifi_B = -1;
        public BELROREL_PANEL_INFO CurrentPanelInfo;

        public float CurrentPanelTemperature = -1;
        public float CurrentPanelTemperature_B = -1;

        /// <summary>
        /// Panel status text, starting at "PREPARE".
        /// </summary>
        public string CurrentPanelStatus = "PREPARE";

        public BELROREL_EXI_PARAM CurrentExiParam;
        private string _xWindowOnCountDownInfo = "";
        private System.Timers.Timer _timerXWindowOn;
        private int _secXWindowOn = 0;
        public bool DetectorCommunicationStatus = true;

        // Stitch Mode
        public int StitchReachedPosition = -1;
        /// <summary>
        /// Set by a caller to supply the selected stitch view index.
        /// </summary>
        public Func<int> GetStitchSelectedViewIndex;

        //Grid Information
        public int CurrentGridType = -1;
        public string CurrentGridName = string.Empty;
        public int CurrentSID = -1;
        public int CurrentFilter = -1;

        public BELROREL_COLLIMATOR CurrentCollimatorParam;
        public BELROREL_ROI_PARAM CurrentROIParam;
        public HARDWAREMESSAGE.BELROREL_PANEL_XRAY_WINDOW_INFO CurrentXWindow;

        private HardwareAgent(string guid) : base(guid)
        {
            // Looked up once per construction; every later hardware call goes through this proxy.
            m_HwProxy = MyFacade.getInstance().RetrieveProxy(HardwareProxy.NAME) as HardwareProxy;

            InitializeWarningTimer();
        }

        #region  Module methods

        #region  Init and Exit

        public static bool InitHardware()
        {
            Loggers.LogForHardwareAgent.info("--------------- Init Hardware ---------------", strLogSource);
            // The hardware init result is taken first and returned as is, even when the grid/UMC
            // step below throws, because that exception is only logged.
            bool state = m_HwProxy.HW_Init();

            try
            {
                string l_strGrid = CustomDogCheck.Instance.VerifyGRID();
                string l_strUmc = CustomDogCheck.Instance.VerifyUMC();

                {
                    Loggers.LogForHardwareAgent.info(String.Format("Grid({0}), UMC({1})", l_strGrid, l_strUmc), strLogSource);

                    int l_iGrid;
                    // TryParse leaves 0 when the text does not parse, so an unreadable value adds
                    // nothing to the combined config.
                    int.TryParse(l_strGrid, out l_iGrid);

                    int l_iUmc;
                    int.TryParse(l_strUmc, out l_iUmc);

                    // UMC goes two bits up and Grid is ORed into the low bits; UMC 1 and Grid 2
                    // give (1 << 2) | 2 = 6.
                    int _iiSonConfig = (l_iUmc << 2 | l_iGrid);

                    Loggers.LogForHardwareAgent.info(String.Format("VETDisplay -> HW: {0}", _iiSonConfig), strLogSource);
                    m_HwProxy.HW_VETDisplay(_iiSonConfig);
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }

            return state;

        }

        public static bool ExitHardware()
        {
            Loggers.LogForHardwareAgent.info("--------------- Exit Hardware ---------------", strLogSource);
            return m_HwProxy.HW_Exit();
        }

        #endregion

        #region  Exam begin and end

        public bool BeginWorkMode()
        {
            Loggers.LogForHardwareAgent.info("BeginWorkMode -> HW", strLogSource);

            // The failure is logged, but the remaining steps still run and the raw result is
            // returned.
            bool state = m_HwProxy.HW_BeginWorkMode();

            if (!state)
            {
                Loggers.LogForHardwareAgent.error("BeginWorkMode -> HW error", strLogSource);
            }

            // Called whether or not the hardware accepted the work-mode request.
            DisableExpose();

            // Only a real transition raises the change, so repeated BeginWorkMode calls do not
            // notify listeners again.
            if (!CurrentWorkMode)
            {
                CurrentWorkMode = true;
                OnHWWorkModeChanged(true);
            }

            #region Prevent system sleep
            // EndWorkMode checks the same key to restore sleep, so the two stay paired as long as
            // the setting does not change between them.
            if (Belrorel.Library.MVC.ExtensionMethods.Ex_IsYes(ConfigManager.SystemConfig["Exam_PreventSystemSleep"]))
            {
                Loggers.LogForHardwareAgent.info("Prevent system sleep", strLogSource);
                Belrorel.Library.CommonLib.SystemSleepManagement.PreventSleep(true);
            }
            #endregion
            return state;
        }

        public bool EndWorkMode()
        {
            Loggers.LogForHardwareAgent.info("EndWorkMode -> HW", strLogSource);
            // Same pattern as BeginWorkMode: a failure is logged, the flag and sleep state are
            // still reset, and the result is returned.
            bool state = m_HwProxy.HW_EndWorkMode();

            if (!state)
            {
                Loggers.LogForHardwareAgent.error("EndWorkMode -> HW error", strLogSource);
            }
            if (CurrentWorkMode)
            {
                CurrentWorkMode = false;
                OnHWWorkModeChanged(false);
            }
            #region Prevent system sleep
            if (Belrorel.Library.MVC.ExtensionMethods.Ex_IsYes(ConfigManager.SystemConfig["Exam_PreventSystemSleep"]))
            {
                Loggers.LogForHardwareAgent.info("Restore system sleep", strLogSource);
                Belrorel.Library.CommonLib.SystemSleepManagement.ResotreSleep();
            }
            #endregion

            return state;
        }

        /// <summary>
        /// Changed only by BeginWorkMode and EndWorkMode.
        /// </summary>
        public bool CurrentWorkMode { get; private set; }

        private void OnHWWorkModeChanged(bool isworkmode)
        {
            if (HWWorkModeChanged != null)
            {
                // The CurrentWorkMode flag has already changed by now; only the notification is
                // skipped while mDeviceInfoExpDisable is set.
                if (!mDeviceInfoExpDisable)
                {
                    HWWorkModeChanged(isworkmode);
                }
            }
        }

        #endregion

        #region Receive Work Mode Parameters

        public static void SelectWS(int nWS)
        {
            // The enum cast is only for the log text; a number with no named member prints as the
            // number itself.
            Loggers.LogForHardwareAgent.info(String.Format("SelectWS -> HW: {0}, {1}", nWS, (BELROREL_WORKSTATION)nWS), strLogSource);
            m_HwProxy.HW_SelectWS(nWS);
        }

        /// <summary>
        /// Assigning this requests a workstation rather than storing it: with an unexposed current
        /// view it re-sends dual-energy or APR parameters for the new value, with an exposed view
        /// it does nothing, and with no view it calls SelectWS only when the workflow state is
        /// "System". The stored value follows later through GEN_PARAM_WS.
        /// </summary>
        public int CurrentWorkstation
        {
            get
            {
                return _currentWorkstation;
            }
            set
            {
                // Asking for the workstation already in place sends nothing.
                if (value == _currentWorkstation)
                {
                    return;
                }

                if (ExamAgent.Instance.CurrentView != null)
                {
                    if (ExamAgent.Instance.CurrentView.ExposeStatus != "EXPOSED")
                    {
                        if (ExamAgent.Instance.IsDualEnergyStudy(ExamAgent.Instance.CurrentWork))
                        {
                            SetDualEnergyInfoFromWork(value, ExamAgent.Instance.CurrentWork);
                            return;
                        }
                        SetAPR(value, ExamAgent.Instance.CurrentView.ViewID, _currentPatientSize);
                        return;
                    }
                }
                else if (WorkFlow.CurrentState == "System")
                {
                    SelectWS(value);
                }
            }
        }

        /// <summary>
        /// Handles a workstation reported by the hardware: converts the body, ignores repeats,
        /// stores it in this agent and in CurrentTechnical, then notifies listeners. If the
        /// conversion throws, the raw body is logged and nothing is changed.
        /// </summary>
        private void GEN_PARAM_WS(object body)
        {
            try
            {
                int nWs = Convert.ToInt32(body);

                if (nWs == _currentWorkstation)
                {
                    return;
                }

                BusinessLogic.WriteSysLog(
                    BusinessLogic.GetSysLog("05070001", "Receive Workstation", string.Format("Receive Workstation: {0}", (BELROREL_WORKSTATION)nWs)));

                Loggers.LogForHardwareAgent.info(String.Format("GEN_PARAM_WS: {0}, {1}", body, (BELROREL_WORKSTATION)nWs), strLogSource);

                _currentWorkstation = nWs;
                // The enum name string and the number are both kept on CurrentTechnical, so the
                // two must be written together.
                WorkFlow.Instance.CurrentTechnical.strWorkStation = ((BELROREL_WORKSTATION)_currentWorkstation).ToString();
                WorkFlow.Instance.CurrentTechnical.nWorkStation = _currentWorkstation;
                OnCurrentWorkstationChanged(_currentWorkstation);

                // Selecting the direct workstation also raises a device warning built from the
                // localized DirectModeSelect text.
                if (nWs == (int)BELROREL_WORKSTATION.BELROREL_WS_DIRECT)
                {
                    string msgSelectWS = ConfigManager.DROCUMResource["Exam_MsgBox_DirectModeSelect"];

                    Loggers.LogForHardwareAgent.warn(String.Format("GEN_PARAM_WS: {0}", body), strLogSource);
                    OnUpdateDeviceWarning(msgSelectWS);
                }
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(String.Format("GEN_PARAM_WS: {0}", body), strLogSource);
            }
        }

        private void OnCurrentWorkstationChanged(int workstation)
        {
            if (CurrentWorkstationChanged != null)
            {
                CurrentWorkstationChanged(workstation);
            }
        }

        /// <summary>
        /// Setting a new size updates CurrentWork, CurrentTechnical.strBodySize and, for an
        /// unexposed current view, the hardware parameters, and then raises
        /// CurrentPatientSizeChanged. An equal value does nothing.
        /// </summary>
        public string CurrentPatientSize
        {
            get
            {
                return _currentPatientSize;
            }
            set
            {
                if (_currentPatientSize != value)
                {
                    _currentPatientSize = value;

                    // A copy taken before the change lets the log show old and new size; the log
                    // entry is written only when the work's stored size really differed.
                    Belrorel.Library.DataModel.BELROREL_WORK old = Belrorel.Library.MVC.ExamAgent.Instance.CurrentWork.Clone();
                    Belrorel.Library.MVC.ExamAgent.Instance.CurrentWork.PatientSize = _currentPatientSize;
                    if (old.PatientSize != Belrorel.Library.MVC.ExamAgent.Instance.CurrentWork.PatientSize)
                    {
                        Loggers.LogForWorkFlow.info(String.Format("PatientSize changed: {0} -> {1}",
                            old.PatientSize, Belrorel.Library.MVC.ExamAgent.Instance.CurrentWork.PatientSize), strLogSource);
                    }

                    // Has to come before SetDualEnergyInfoFromWork, which looks up techniques by
                    // CurrentTechnical.strBodySize rather than by the value passed in.
                    WorkFlow.Instance.CurrentTechnical.strBodySize = _currentPatientSize;

                    if (Belrorel.Library.MVC.ExamAgent.Instance.CurrentView != null)
                    {
                        if (Belrorel.Library.MVC.ExamAgent.Instance.CurrentView.ExposeStatus != "EXPOSED")
                        {
                            //Dual Energy
                            if (Belrorel.Library.MVC.ExamAgent.Instance.IsDualEnergyStudy(Belrorel.Library.MVC.ExamAgent.Instance.CurrentWork))
                                SetDualEnergyInfoFromWork(_currentWorkstation, Belrorel.Library.MVC.ExamAgent.Instance.CurrentWork);
                            else
                                SetAPR(_currentWorkstation, Belrorel.Library.MVC.ExamAgent.Instance.CurrentView.ViewID, _currentPatientSize);
                        }
                    }
                    // Raised after any change, even when the view is exposed or missing and
                    // nothing was sent to the hardware.
                    OnCurrentPatientSizeChanged(_currentPatientSize);
                }
            }
        }

        private void OnCurrentPatientSizeChanged(string patientsize)
        {
            if (CurrentPatientSizeChanged != null)
            {
                CurrentPatientSizeChanged(patientsize);
            }
        }

        /// <summary>
        /// operator workstation with dual energy
        /// </summary>
        internal void SetDualEnergyInfoFromWork(int pWorkStation, BELROREL_WORK pWork)
        {
            Loggers.LogForWorkFlow.info(string.Format("--------------- Dual Energy -------------"), strLogSource);

            int l_nLowWorkStation, l_nFocusRegion, l_nTechModel, l_nAECBack, l_nDensity, l_nHighKv, l_nLowKv;
            float l_fHighMA, l_fHighMS, l_fLowMA, l_fLowMS;
            // The procedure is found by the work's protocol code; with no match the method logs
            // and returns before any hardware call.
            Procedure l_pProcedureDefine = ConfigManager.Procedure[pWork.PerformedProtocolCodeValue];
            if (l_pProcedureDefine == null)
            {
                Loggers.LogForWorkFlow.warn("Procedure is NULL: " + pWork.PerformedProtocolCodeValue, strLogSource);
                return;
            }

            #region HighKv
            // The first child view supplies the high-kV entry and also selects the technical
            // parameter file, which is then reused for the second child view. Focus, exposure
            // mode, AEC field and density, SID and position number come only from this high entry.
            Loggers.LogForWorkFlow.info("ViewID of DualEnergy: " + l_pProcedureDefine.viewSets.ChildViews[0].ToString(), strLogSource);
            TechnicalParameter l_TechParam = ConfigManager.GetTechnicalParameterByView(l_pProcedureDefine.viewSets.ChildViews[0].ToString());
            TechnicalParameterSets l_sets = l_TechParam[l_pProcedureDefine.viewSets.ChildViews[0].ToString()];
            TechnicalTech l_TechTech = l_sets[WorkFlow.Instance.CurrentTechnical.strBodySize];
            l_nFocusRegion = Convert.ToInt32(l_TechTech.Focus);
            l_nTechModel = Convert.ToInt32(l_TechTech.ExposureMode);
            l_nAECBack = Convert.ToInt32(l_TechTech.AECFiled);
            l_nDensity = Convert.ToInt32(l_TechTech.AECDensity);
            l_nHighKv = Convert.ToInt32(l_TechTech.KVP);
            l_fHighMA = Convert.ToSingle(l_TechTech.mA);
            l_fHighMS = Convert.ToSingle(l_TechTech.mS);
            #endregion

            #region LowKv
            Loggers.LogForWorkFlow.info("ViewID of DualEnergy: " + l_pProcedureDefine.viewSets.ChildViews[1].ToString(), strLogSource);
            // The low entry contributes only kV, mA and ms.
            TechnicalParameterSets l_setsLow = l_TechParam[l_pProcedureDefine.viewSets.ChildViews[1].ToString()];
            TechnicalTech l_TechTechLow = l_setsLow[WorkFlow.Instance.CurrentTechnical.strBodySize];
            l_nLowKv = Convert.ToInt32(l_TechTechLow.KVP);
            l_fLowMA = Convert.ToSingle(l_TechTechLow.mA);
            l_fLowMS = Convert.ToSingle(l_TechTechLow.mS);
            #endregion
            // The given workstation is passed on unchanged.
            l_nLowWorkStation = pWorkStation;
            Loggers.LogForWorkFlow.info("HW_SetDualEnergyMode of HardwareProxy: true", strLogSource);
            // Dual-energy mode and mAs exposure style are set before SID, filter, position and the
            // combined command; the configured exposure mode is still passed inside that command.
            SetDualEnergyMode(true);
            Loggers.LogForWorkFlow.info("HW_SetExposureMode of HardwareProxy: " + (int)BELROREL_EXPOSURESTYLE.BELROREL_MAS, strLogSource);
            SetExposureMode((int)BELROREL_EXPOSURESTYLE.BELROREL_MAS);



            #region Set SID and Filter and Position Number
            // SID and position number come from the high entry, the filter from the current view's
            // configuration.
            SetSID(Convert.ToInt32(l_TechTech.SID));
            SetFilter(ExamAgent.Instance.CurrentView.ViewsObject.CollimatorFilter);
            SelectPP(Convert.ToInt32(l_TechTech.PositionNumber));
            #endregion
            Loggers.LogForWorkFlow.info(string.Format("HW_SetDualEnergyCommand of HardwareProxy: Workstation({0}), Focus({1}), ExposeMode({2}), AECField({3}), AECDensity({4}), High_KV({5}), High_mA({6}), High_ms({7}), Low_KV({8}), Low_mA({9}), Low_ms({10})",
                    l_nLowWorkStation, l_nFocusRegion, l_nTechModel, l_nAECBack, l_nDensity, l_nHighKv, l_fHighMA, l_fHighMS, l_nLowKv, l_fLowMA, l_fLowMS), strLogSource);

            SetDualEnergyCommand(l_nLowWorkStation, l_nFocusRegion, l_nTechModel, l_nAECBack,
                l_nDensity, l_nHighKv, l_fHighMA, l_fHighMS, l_nLowKv, l_fLowMA, l_fLowMS);



            #region Collimator
            //Collimator
            if (true == SetCollimatorSize(ExamAgent.Instance.CurrentView.ViewsObject.CollimatorSize))
            {
                // The collimator size is recorded only when SetCollimatorSize reports success;
                // unlike SetAPR, this path does not call ClearDAP.
                WorkFlow.Instance.CurrentTechnical.strCollimatorSize = ExamAgent.Instance.CurrentView.ViewsObject.CollimatorSize;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Picks the battery to check from the workstation: 0 uses panel A, 1 uses panel B, and 3
        /// uses A or B by FreeWSPanelSel "0" or "1". Other cases, or lost detector communication,
        /// leave mAllowExpose as it was. With ShowOneGrouppanelStatus "1", panel A decides
        /// afterwards in every case; for example workstation 1 with B too low but A fine ends up
        /// allowing exposure.
        /// </summary>
        public void ResetTooLowStatus(int aprworkstation)
        {
            if (DetectorCommunicationStatus == true && aprworkstation == 0)
            {
                mAllowExpose = !(CurrentDetectorBatteryStatus == HARDWAREMESSAGE.PANEL_BATTERY_STATUS.BATTERY_TOO_LOW);
            }
            else if (DetectorCommunicationStatus == true && aprworkstation == 3 && ConfigManager.HWConf["FreeWSPanelSel"].Trim() == "0")
            {
                mAllowExpose = !(CurrentDetectorBatteryStatus == HARDWAREMESSAGE.PANEL_BATTERY_STATUS.BATTERY_TOO_LOW);
            }
            else if (DetectorCommunicationStatus == true && aprworkstation == 1)
            {
                mAllowExpose = !(CurrentDetectorBatteryStatus_B == HARDWAREMESSAGE.PANEL_BATTERY_STATUS.BATTERY_TOO_LOW);
            }
            else if (DetectorCommunicationStatus == true && aprworkstation == 3 && ConfigManager.HWConf["FreeWSPanelSel"].Trim() == "1")
            {
                mAllowExpose = !(CurrentDetectorBatteryStatus_B == HARDWAREMESSAGE.PANEL_BATTERY_STATUS.BATTERY_TOO_LOW);
            }

            #region Single Group Panel
            if (ConfigManager.HWConf["ShowOneGrouppanelStatus"].Trim() == "1")
            {
                mAllowExpose = !(CurrentDetectorBatteryStatus == HARDWAREMESSAGE.PANEL_BATTERY_STATUS.BATTERY_TOO_LOW);
            }
            #endregion

            Loggers.LogForHardwareAgent.info("Reset Expose limit Condition when Battery Too Low", strLogSource);
        }

        /// <summary>
        /// Finds the technique by workstation enum name, then view ID, then patient size. A null
        /// result is logged and skipped, and any exception, such as a missing view set, is logged
        /// as fatal and not rethrown.
        /// </summary>
        private static void SetAPR(int workstation, string viewid, string patientsize)
        {
            try
            {
                Loggers.LogForHardwareAgent.info(String.Format("Workstation: {0}, ViewId: {1}, PatientSize: {2}", workstation, viewid, patientsize), strLogSource);

                TechnicalParameter technicalProtocol = ConfigManager.GetTechnicalParameterByWorkstation(((BELROREL_WORKSTATION)workstation).ToString());
                TechnicalParameterSets technicalSet = technicalProtocol[viewid];
                TechnicalTech technicalTech = technicalSet[patientsize];
                if (technicalTech == null)
                {
                    Loggers.LogForHardwareAgent.error(String.Format("Technical parameter is null: {0}", viewid), strLogSource);
                    return;
                }

                SetAPR(workstation, technicalTech);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.fatal(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Public entry point that takes a technique directly; exceptions from conversions here
        /// reach the caller unless it came through the private overload.
        /// </summary>
        public static void SetAPR(int workstation, TechnicalTech tech)
        {
            // With detector communication lost and the config option set, parameters go out for
            // the direct workstation instead of the one requested.
            if (!Instance.DetectorCommunicationStatus && ConfigManager.SystemConfig["Exam_DetectorCommunicationError_ToDirect"].Ex_IsYes())
                workstation = (int)BELROREL_WORKSTATION.BELROREL_WS_DIRECT;

            #region Set SID and Filter and Position Number
            SetSID(Convert.ToInt32(tech.SID));
            SetFilter(ExamAgent.Instance.CurrentView.ViewsObject.CollimatorFilter);
            SelectPP(Convert.ToInt32(tech.PositionNumber));
            #endregion

            #region Exposure Style (AEC, mAs, Auto)

            // Any AEC style is replaced by the configured AEC mode, written into the tech object
            // passed in, so the caller's object sees the change.
            if (IsAECMode((BELROREL_EXPOSURESTYLE)Convert.ToInt32(tech.ExposureMode)))
            {
                tech.ExposureMode = ((int)AECConfigMode).ToString();
            }

            #endregion

            float l_fAECDensity = tech.AECDensity.Ex_ToSingle();
            float l_fKVP = tech.KVP.Ex_ToSingle();
            float l_fmA = tech.mA.Ex_ToSingle();
            float l_fmS = tech.mS.Ex_ToSingle();
            float l_fmAs = tech.mAs.Ex_ToSingle();

            // These CurrentTechnical values are set to -1001 before the new APR is sent.
            WorkFlow.Instance.CurrentTechnical.nKVP = -1001f;
            WorkFlow.Instance.CurrentTechnical.fmS = -1001f;
            WorkFlow.Instance.CurrentTechnical.fmA = -1001f;
            WorkFlow.Instance.CurrentTechnical.fFMA = -1001f;

            // The same parameters go to the system log, with the view ID added, and to the
            // hardware log.
            BusinessLogic.WriteSysLog(
            BusinessLogic.GetSysLog("05050001", 
                                    "Set APR", 
                                    string.Format("Set APR: View({0}), Workstation({1}), Focus({2}), TechMode({3}), AECField({4}), AECFilm({5}), AECDensity({6}), kV({7}), mA({8}), ms({9}), mAs({10})",
                                                ExamAgent.Instance.CurrentView.ViewID, workstation, tech.Focus, tech.ExposureMode, tech.AECFiled, tech.AECFilm, l_fAECDensity, l_fKVP, l_fmA, l_fmS, l_fmAs)));
            Loggers.LogForHardwareAgent.info(string.Format("SetAPR -> HW: WorkStation({0}), Focus({1}), TechMode({2}), AECField({3}), AECFilm({4}), AECDensity({5}), kV({6}), mA({7}), ms({8}), mAs({9})",
                workstation, tech.Focus, tech.ExposureMode, tech.AECFiled, tech.AECFilm, l_fAECDensity, l_fKVP, l_fmA, l_fmS, l_fmAs), strLogSource);
            // Focus, exposure mode, AEC field and AEC film are converted with Convert.ToInt32, so
            // non-numeric text throws here before anything is sent.
            m_HwProxy.HW_SetAPR(workstation, Convert.ToInt32(tech.Focus), Convert.ToInt32(tech.ExposureMode),
                            Convert.ToInt32(tech.AECFiled), Convert.ToInt32(tech.AECFilm),
                            l_fAECDensity, l_fKVP, l_fmA, l_fmS, l_fmAs);

            #region Collimator
            if (true == SetCollimatorSize(ExamAgent.Instance.CurrentView.ViewsObject.CollimatorSize))
            {
                WorkFlow.Instance.CurrentTechnical.strCollimatorSize = ExamAgent.Instance.CurrentView.ViewsObject.CollimatorSize;
            }
            #endregion

            // The DAP value is cleared after each APR is sent.
            ClearDAP();
        }

        /// <summary>
        /// When the config switch is off the hardware is not called and false is returned, so false
        /// means either disabled or rejected.
        /// </summary>
        public static bool SetSID(int nSID)
        {
            if (!ConfigManager.GenInfoParameter["Exam_APR_SetSID"].Ex_IsYes())
            {
                return false;
            }

            Loggers.LogForHardwareAgent.info(string.Format("SetSID -> HW: {0}", nSID), strLogSource);
            return m_HwProxy.HW_SetSID(nSID);
        }

        /// <summary>
        /// Same config gating as SetSID. Filter text that does not parse is sent as 0; "2" sends 2
        /// and "abc" sends 0.
        /// </summary>
        public static bool SetFilter(string filter)
        {
            if (!ConfigManager.GenInfoParameter["Exam_ARP_SetFilter"].Ex_IsYes())
            {
                return false;
            }

            int l_iFilter = 0;
            Int32.TryParse(filter, out l_iFilter);

            Loggers.LogForHardwareAgent.info(string.Format("Filter of view configuration: {0}", filter), strLogSource);
            Loggers.LogForHardwareAgent.info(string.Format("SetFilter -> HW: {0}", l_iFilter), strLogSource);
            return m_HwProxy.HW_SetFilter(l_iFilter);
        }

        /// <summary>
        /// Same gating pattern as SetSID, under its own config key; the position number is passed
        /// to the hardware unchanged.
        /// </summary>
        public static bool SelectPP(int positionnumber)
        {
            if (!ConfigManager.GenInfoParameter["Exam_ARP_SetPositionNumber"].Ex_IsYes())
            {
                return false;
            }

            Loggers.LogForHardwareAgent.info(string.Format("SelectPP -> HW: {0}", positionnumber), strLogSource);
            return m_HwProxy.HW_SelectPP(positionnumber);
        }

        #endregion

    }
}
