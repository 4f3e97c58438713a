using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;

namespace Belrorel.Library.MVC
{
    public partial class HardwareAgent : Mediator
    {
        #region Instance and registration

        private static readonly HardwareAgent _instance;

        /// <summary>
        /// The agent is created and registered with the facade on its first use (WorkFlow.InitServer
        /// calls InitHardware before HW_Init), so the messages the device sends from HW_Init on
        /// already reach it.
        /// </summary>
        static HardwareAgent()
        {
            _instance = new HardwareAgent(Guid.NewGuid().ToString());
            MyFacade.getInstance().RegisterCustomMediator(_instance);
        }

        #endregion

        #region Notifications

        private Dictionary<string, Action<object>> m_NotificationHandlers;
        private List<string> m_NotificationInterests;

        /// <summary>
        /// The HardwareProxy notifications the agent handles and the handler of each. A handler is
        /// named as its notification less the NT_ prefix; where the notification name also carries
        /// its channel group (NT_PANEL_INFO_BELROREL_PANEL_INFO_TEMPERATURE), the entry is listed.
        /// </summary>
        private Dictionary<string, Action<object>> NotificationHandlers
        {
            get
            {
                if (m_NotificationHandlers == null)
                {
                    Dictionary<string, Action<object>> handlers = new Dictionary<string, Action<object>>();

                    Action<object>[] sameName =
                    {
                        GEN_PARAM_WS, GEN_PARAM_DAP, GEN_PARAM_AC, GEN_PARAM_HE, GEN_PARAM_GENHEAT,
                        GEN_BATTERY_STATUS, GEN_TUBEHU_STATUS, GEN_GENHU_STATUS, Gen_PATIENT_SIZE,
                        GEN_WARN_WRNING, GEN_WARN_OFFWARNING,
                        PANEL_INFO_PNL_BATTERY_STATUS, PANEL_INFO_PNL_BATTERY_STATUS_B,
                        PANEL_INFO_PNL_WIFI_STATUS, PANEL_INFO_PNL_WIFI_STATUS_B,
                        PANEL_INFO_PANEL_INFO_LEVEL, PANEL_INFO_IMAGE_EXI,
                        PANEL_STATUS, PANEL_STATUS_READY, PANEL_STATUS_PNL_RECOVER_LASTIMAGE,
                        PNL_ERROR_DUAL_ACQ_ZERO_IMAGE, GEN_PARAM_AECDOSE,
                        HW_NOTIFY_BELROREL_WARNING, HW_NOTIFY_BELROREL_ERROR, HW_NOTIFY_BELROREL_WARNINGERROR,
                        HW_NOTIFY_BELROREL_DEVICE_INFOR, HW_NOTIFY_BELROREL_DEVICE_INFOR_DISEXP,
                        HW_NOTIFY_BELROREL_DEVICE_INFOR_ENEXP, HW_NOTIFY_BELROREL_DEVICE_RESET
                    };
                    foreach (Action<object> handler in sameName)
                    {
                        handlers.Add("NT_" + handler.Method.Name.ToUpperInvariant(), handler);
                    }

                    handlers.Add(HW_NotificationType.NT_PANEL_INFO_BELROREL_PANEL_INFO_BATTERY_CHARGE, PANEL_INFO_BATTERY_CHARGE);
                    handlers.Add(HW_NotificationType.NT_PANEL_INFO_BELROREL_PANEL_INFO_BATTERY_CHARGE_B, PANEL_INFO_BATTERY_CHARGE_B);
                    handlers.Add(HW_NotificationType.NT_PANEL_INFO_BELROREL_PANEL_INFO_WIFI_LEVEL, PANEL_INFO_WIFI_LEVEL);
                    handlers.Add(HW_NotificationType.NT_PANEL_INFO_BELROREL_PANEL_INFO_WIFI_LEVEL_B, PANEL_INFO_WIFI_LEVEL_B);
                    handlers.Add(HW_NotificationType.NT_PANEL_INFO_BELROREL_PANEL_INFO_TEMPERATURE, PANEL_INFO_TEMPERATURE);
                    handlers.Add(HW_NotificationType.NT_PANEL_INFO_BELROREL_PANEL_INFO_TEMPERATURE_B, PANEL_INFO_TEMPERATURE_B);
                    handlers.Add(HW_NotificationType.NT_PANEL_INFO_PNL_TEMPER_STATUS, PNL_TEMPER_STATUS);
                    handlers.Add(HW_NotificationType.NT_PANEL_INFO_PNL_TEMPER_STATUS_B, PNL_TEMPER_STATUS_B);
                    handlers.Add(HW_NotificationType.NT_PANEL_TEMPER_VALUE_TEMPER_OK, PANEL_TEMPER_VALUE);
                    handlers.Add(HW_NotificationType.NT_PANEL_TEMPER_VALUE_TEMPER_ERROR, PANEL_TEMPER_VALUE);
                    handlers.Add(HW_NotificationType.NT_PANEL_STATUS_PNL_ACTUAL_MODE, PANEL_ACTUAL_MODE);
                    handlers.Add(HW_NotificationType.NT_PANEL_ERROR_PNL_ERROR_SUCCESS, PNL_ERROR_SUCCESS);
                    handlers.Add(HW_NotificationType.NT_PANEL_ERROR_PNL_ERROR_INIT, PNL_ERROR_INIT);

                    // Each wake reason has its own begin and end notification; the wait dialog
                    // shows the HWNotify text of the begin notification (name without NT_).
                    foreach (string reason in new string[] { "", "_INITIAL", "_SWITCH_PNL", "_SWITCH_XWINDOW" })
                    {
                        string begin = HW_NotificationType.NT_PANEL_STATUS_WAKEBEGIN + reason;
                        string end = HW_NotificationType.NT_PANEL_STATUS_WAKEEND + reason;
                        handlers.Add(begin, body => PANEL_STATUS_WAKEBEGIN(begin, ConfigManager.HWNotify[begin.Substring(3)]));
                        handlers.Add(end, body => PANEL_STATUS_WAKEEND(end));
                    }

                    // A workstation selection holds the wait dialog from its begin to its end.
                    string selectBegin = HW_NotificationType.NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_BEGIN;
                    string selectEnd = HW_NotificationType.NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_END;
                    handlers.Add(selectBegin, body => PANEL_STATUS_WAKEBEGIN(selectBegin, ConfigManager.HWNotify[selectBegin.Substring(3)]));
                    handlers.Add(HW_NotificationType.NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_ING, body => Loggers.LogForHardwareAgent.info("DEVICE_SELECT_WS_ING: " + body, strLogSource));
                    handlers.Add(selectEnd, body => PANEL_STATUS_WAKEEND(selectEnd));

                    // The values the device synchronises (SYN_*).
                    foreach (Action<object> handler in new Action<object>[] { SYN_SID, SYN_GRID, SYN_FILTER, SYN_COLLIMATOR_PARAM, SYN_SHUTTER_PARAM, SYN_ROI_PARAM })
                    {
                        handlers.Add("NT_" + handler.Method.Name, handler);
                    }

                    m_NotificationHandlers = handlers;
                }
                return m_NotificationHandlers;
            }
        }

        public override IList<string> ListNotificationInterests()
        {
            return m_NotificationInterests ?? (m_NotificationInterests = new List<string>(NotificationHandlers.Keys));
        }

        /// <summary>
        /// The device raises its messages on its own thread; the handlers show dialogs and raise
        /// the events the screens draw from, so they run on the main form's thread, in the order
        /// the messages came, without holding up the device.
        /// </summary>
        public override void HandleNotification(INotification notification)
        {
            Action<object> handler;
            if (!NotificationHandlers.TryGetValue(notification.Name, out handler))
            {
                return;
            }

            Control mainForm = WorkFlow.MainForm;
            if (mainForm != null && mainForm.IsHandleCreated && mainForm.InvokeRequired)
            {
                mainForm.BeginInvoke(new Action<Action<object>, object>(RunHandler), handler, notification.Body);
            }
            else
            {
                RunHandler(handler, notification.Body);
            }
        }

        private static void RunHandler(Action<object> handler, object body)
        {
            try
            {
                handler(body);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        #endregion

        #region Exposure

        /// <summary>
        /// Exposure is enabled only while the battery of the panel in use is not too low (see
        /// ResetTooLowStatus and the battery-status handlers); otherwise it is disabled.
        /// </summary>
        public bool EnableExpose()
        {
            if (!mAllowExpose)
            {
                Loggers.LogForHardwareAgent.warn("ExpEnable refused: detector battery too low", strLogSource);
                DisableExpose();
                return false;
            }

            Loggers.LogForHardwareAgent.info("ExpEnable -> HW", strLogSource);
            return m_HwProxy.HW_ExpEnable();
        }

        public bool DisableExpose()
        {
            Loggers.LogForHardwareAgent.info("ExpDisable -> HW", strLogSource);
            return m_HwProxy.HW_ExpDisable();
        }

        /// <summary>
        /// nExposureMode is a BELROREL_EXPOSURESTYLE value.
        /// </summary>
        public bool SetExposureMode(int nExposureMode)
        {
            Loggers.LogForHardwareAgent.info(string.Format("SetExposureMode -> HW: {0}, {1}", nExposureMode, (BELROREL_EXPOSURESTYLE)nExposureMode), strLogSource);
            _currentExposureMode = (BELROREL_EXPOSURESTYLE)nExposureMode;
            return m_HwProxy.HW_SetExposureMode(nExposureMode);
        }

        public static bool IsAECMode(BELROREL_EXPOSURESTYLE style)
        {
            return style == BELROREL_EXPOSURESTYLE.BELROREL_AEC
                || style == BELROREL_EXPOSURESTYLE.BELROREL_AEC_MA_MS
                || style == BELROREL_EXPOSURESTYLE.BELROREL_AEC_MAS;
        }

        /// <summary>
        /// The AEC style of this site, which replaces the AEC style of a technique:
        /// GenInfoParameter "Exam_APR_AECMode", a BELROREL_EXPOSURESTYLE name or number. A missing
        /// value or one that is not an AEC style gives BELROREL_AEC.
        /// </summary>
        public static BELROREL_EXPOSURESTYLE AECConfigMode
        {
            get
            {
                BELROREL_EXPOSURESTYLE mode;
                string value = ConfigManager.GenInfoParameter["Exam_APR_AECMode"];
                if (Enum.TryParse((value ?? string.Empty).Trim(), true, out mode)
                    && Enum.IsDefined(typeof(BELROREL_EXPOSURESTYLE), mode) && IsAECMode(mode))
                {
                    return mode;
                }
                return BELROREL_EXPOSURESTYLE.BELROREL_AEC;
            }
        }

        #endregion

        #region View, grid and collimator

        /// <summary>
        /// Selects the organ programme of the view. The technique tables key a view's technique by
        /// patient size, so the size goes along as the parameter (a GEN_Patient_Size code, 0 when
        /// the size is none of them).
        /// </summary>
        public static bool SelectOrganID(int viewIndex)
        {
            HARDWAREMESSAGE.GEN_Patient_Size size;
            int l_iSize = 0;
            if (Enum.TryParse("PATIENT_BODYSIZE_" + Instance.CurrentPatientSize, true, out size))
            {
                l_iSize = (int)size;
            }

            Loggers.LogForHardwareAgent.info(string.Format("SelectOrganID -> HW: {0}, {1}", viewIndex, l_iSize), strLogSource);
            return m_HwProxy.HW_SelectOrganID(viewIndex, l_iSize);
        }

        /// <summary>
        /// Sends the grid of the technique (null: the current view's technique for the current
        /// workstation and patient size): grid on with the technique's grid speed, off for speed
        /// 0, moving for the technique's exposure time. Like SID and filter, only when the config
        /// switch is on; false means not sent.
        /// </summary>
        public static bool SETGRID(TechnicalTech tech)
        {
            if (!ConfigManager.GenInfoParameter["Exam_APR_SetGrid"].Ex_IsYes())
            {
                return false;
            }

            try
            {
                if (tech == null)
                {
                    BELROREL_VIEW view = ExamAgent.Instance.CurrentView;
                    if (view == null)
                    {
                        Loggers.LogForHardwareAgent.warn("SetGrid: no current view", strLogSource);
                        return false;
                    }
                    tech = ConfigManager.GetTechnicalParameterByWorkstation(view.Reserve1)[view.ViewID][Instance.CurrentPatientSize];
                }

                int l_iGridSpeed;
                int.TryParse(tech.GridSpeed, out l_iGridSpeed);
                float l_fExpectTime = tech.mS.Ex_ToSingle();
                int l_iGridOn = l_iGridSpeed > 0 ? 1 : 0;

                Loggers.LogForHardwareAgent.info(string.Format("SetGrid -> HW: GridOn({0}), GridSpeed({1}), ExpectTime({2})", l_iGridOn, l_iGridSpeed, l_fExpectTime), strLogSource);
                WorkFlow.Instance.CurrentTechnical.nGridSpeed = l_iGridSpeed;
                return m_HwProxy.HW_SetGrid(l_iGridOn, l_iGridSpeed, l_fExpectTime);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return false;
            }
        }

        /// <summary>
        /// The view's collimator size is WIDTHxHEIGHT in inches ("14INX17IN"); the device takes
        /// millimetres. An empty or unreadable size sends nothing and returns false.
        /// </summary>
        public static bool SetCollimatorSize(string collimatorSize)
        {
            if (string.IsNullOrEmpty(collimatorSize))
            {
                return false;
            }

            string[] size = collimatorSize.ToUpperInvariant().Split('X');
            float l_fWidth, l_fHeight;
            if (size.Length != 2
                || !float.TryParse(size[0].Trim().TrimEnd('I', 'N').Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out l_fWidth)
                || !float.TryParse(size[1].Trim().TrimEnd('I', 'N').Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out l_fHeight))
            {
                Loggers.LogForHardwareAgent.error(string.Format("Collimator size unreadable: {0}", collimatorSize), strLogSource);
                return false;
            }

            Loggers.LogForHardwareAgent.info(string.Format("SetCollimator -> HW: {0} ({1}mm x {2}mm)", collimatorSize, l_fWidth * 25.4f, l_fHeight * 25.4f), strLogSource);
            return m_HwProxy.HW_SetCollimator(l_fWidth * 25.4f, l_fHeight * 25.4f);
        }

        #endregion

        #region Dual energy

        public static bool SetDualEnergyMode(bool bDualEnergy)
        {
            Loggers.LogForHardwareAgent.info(string.Format("SetDualEnergyMode -> HW: {0}", bDualEnergy), strLogSource);
            return m_HwProxy.HW_SetDualEnergyMode(bDualEnergy);
        }

        public static bool SetDualEnergyCommand(int nWS, int nFO, int nET, int nAECFieldSel, float fAECDensity,
            float fHighKV, float fHighMA, float fHighMS, float fLowKV, float fLowMA, float fLowMS)
        {
            Loggers.LogForHardwareAgent.info("SetDualEnergyCommand -> HW", strLogSource);
            return m_HwProxy.HW_SetDualEnergyCommand(nWS, nFO, nET, nAECFieldSel, fAECDensity,
                fHighKV, fHighMA, fHighMS, fLowKV, fLowMA, fLowMS);
        }

        public event Action<string> DualAcquisitedZeroImage;
        private void OnDualAcquisitedZeroImage(string info)
        {
            if (DualAcquisitedZeroImage != null)
            {
                DualAcquisitedZeroImage(info);
            }
        }

        /// <summary> Zero image in a dual-energy acquisition: reported when the panel has woken again (PANEL_STATUS_WAKEEND) </summary>
        private void PNL_ERROR_DUAL_ACQ_ZERO_IMAGE(object body)
        {
            Loggers.LogForHardwareAgent.warn("PNL_ERROR_DUAL_ACQ_ZERO_IMAGE: " + body, strLogSource);
            m_Dual_Acq_ZeroImage = true;
        }

        #endregion

        #region Device warning and reset

        /// <summary>How long a device warning stays up, in milliseconds.</summary>
        private const double WarningDisplayTime = 5000;

        public event Action<string> UpdateDeviceWarning;
        public event Action DeviceReset;

        private void InitializeWarningTimer()
        {
            m_WarningTimer = new System.Timers.Timer(WarningDisplayTime);
            m_WarningTimer.AutoReset = false;
            m_WarningTimer.Elapsed += WarningTimer_Elapsed;
        }

        private void WarningTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Loggers.LogForHardwareAgent.info("Device warning cleared", strLogSource);
            SetDeviceWarning(string.Empty);
        }

        /// <summary>
        /// Shows the warning to the listeners; it is cleared after WarningDisplayTime, or at once
        /// by an empty warning or a device reset.
        /// </summary>
        private void OnUpdateDeviceWarning(string warning)
        {
            Loggers.LogForHardwareAgent.warn("Device warning: " + warning, strLogSource);
            SetDeviceWarning(warning);
            if (mDeviceInWarning)
            {
                m_WarningTimer.Start();
            }
        }

        private void SetDeviceWarning(string warning)
        {
            m_WarningTimer.Stop();
            CurrentDeviceWarning = warning ?? string.Empty;
            mDeviceInWarning = CurrentDeviceWarning.Length > 0;
            if (UpdateDeviceWarning != null)
            {
                UpdateDeviceWarning(CurrentDeviceWarning);
            }
        }

        private void HW_NOTIFY_BELROREL_WARNING(object body)
        {
            OnUpdateDeviceWarning(body as string);
        }

        /// <summary>
        /// An error goes to the error log, which the Warnings window shows, and to the listeners
        /// as a warning.
        /// </summary>
        private void HW_NOTIFY_BELROREL_ERROR(object body)
        {
            CurrentDeviceError = body as string ?? string.Empty;
            Loggers.LogForError.error(CurrentDeviceError, "HW");
            OnUpdateDeviceWarning(CurrentDeviceError);
        }

        private void HW_NOTIFY_BELROREL_WARNINGERROR(object body)
        {
            CurrentDeviceWarningError = body as string ?? string.Empty;
            OnUpdateDeviceWarning(CurrentDeviceWarningError);
        }

        private void HW_NOTIFY_BELROREL_DEVICE_INFOR(object body)
        {
            CurrentDeviceInfo = body as string;
            Loggers.LogForHardwareAgent.info("Device info: " + CurrentDeviceInfo, strLogSource);
        }

        /// <summary>
        /// The device has disabled exposure: its reason is shown, and work-mode changes and
        /// detector errors are held back from the listeners until it enables exposure again.
        /// </summary>
        private void HW_NOTIFY_BELROREL_DEVICE_INFOR_DISEXP(object body)
        {
            mDeviceInfoExpDisable = true;
            CurrentDisExpInfo = body as string ?? string.Empty;
            OnUpdateDeviceWarning(CurrentDisExpInfo);
        }

        private void HW_NOTIFY_BELROREL_DEVICE_INFOR_ENEXP(object body)
        {
            Loggers.LogForHardwareAgent.info("Device enables exposure: " + body, strLogSource);
            mDeviceInfoExpDisable = false;
            CurrentDisExpInfo = string.Empty;
        }

        private void HW_NOTIFY_BELROREL_DEVICE_RESET(object body)
        {
            OnDeviceReset();
        }

        private void OnDeviceReset()
        {
            Loggers.LogForHardwareAgent.info("Device reset", strLogSource);
            if (mDeviceInWarning)
            {
                SetDeviceWarning(string.Empty);
            }
            if (DeviceReset != null)
            {
                DeviceReset();
            }
        }

        #endregion

        #region Device sync values

        /// <summary>
        /// The source-image distance the device has set; the view and series records take it from
        /// the current technique.
        /// </summary>
        private void SYN_SID(object body)
        {
            CurrentSID = (int)body;
            WorkFlow.Instance.CurrentTechnical.nSID = CurrentSID;
            Loggers.LogForHardwareAgent.info(string.Format("SYN_SID: {0}", CurrentSID), strLogSource);
        }

        /// <summary>The grid in the beam, a HARDWAREMESSAGE.SYN_GRID value.</summary>
        private void SYN_GRID(object body)
        {
            CurrentGridType = (int)body;
            CurrentGridName = ((HARDWAREMESSAGE.SYN_GRID)CurrentGridType).ToString();
            WorkFlow.Instance.CurrentTechnical.strGrid = CurrentGridName;
            Loggers.LogForHardwareAgent.info(string.Format("SYN_GRID: {0}", CurrentGridName), strLogSource);
        }

        private void SYN_FILTER(object body)
        {
            CurrentFilter = (int)body;
            Loggers.LogForHardwareAgent.info(string.Format("SYN_FILTER: {0}", CurrentFilter), strLogSource);
        }

        /// <summary>
        /// The collimated field; the device gives millimetres, the image processing of the next
        /// exposure takes centimetres as the view's collimator size gives them.
        /// </summary>
        private void SYN_COLLIMATOR_PARAM(object body)
        {
            BELROREL_COLLIMATOR collimator = (BELROREL_COLLIMATOR)body;
            CurrentCollimatorParam = new BELROREL_COLLIMATOR { WIDTH = collimator.WIDTH / 10f, HEIGHT = collimator.HEIGHT / 10f };
            Loggers.LogForHardwareAgent.info(string.Format("SYN_COLLIMATOR_PARAM: {0}cm x {1}cm", CurrentCollimatorParam.WIDTH, CurrentCollimatorParam.HEIGHT), strLogSource);
        }

        /// <summary>The shutter the device found on the image, in millimetres; it is only logged.</summary>
        private void SYN_SHUTTER_PARAM(object body)
        {
            BELROREL_COLLIMATOR shutter = (BELROREL_COLLIMATOR)body;
            Loggers.LogForHardwareAgent.info(string.Format("SYN_SHUTTER_PARAM: {0}mm x {1}mm", shutter.WIDTH, shutter.HEIGHT), strLogSource);
        }

        /// <summary>The region of interest of the image, handed to the image processing of the next exposure.</summary>
        private void SYN_ROI_PARAM(object body)
        {
            CurrentROIParam = (BELROREL_ROI_PARAM)body;
            Loggers.LogForHardwareAgent.info("SYN_ROI_PARAM", strLogSource);
        }

        #endregion

        #region Detector

        public bool HW_RecoverFromError(int nType)
        {
            Loggers.LogForHardwareAgent.info(string.Format("RecoverFromError -> HW: {0}", nType), strLogSource);
            return m_HwProxy.HW_RecoverFromError(nType);
        }

        public bool HW_RejectCalExposure()
        {
            Loggers.LogForHardwareAgent.info("RejectCalExposure -> HW", strLogSource);
            return m_HwProxy.HW_RejectCalExposure();
        }

        public bool GetLastAcquisitionData()
        {
            Loggers.LogForHardwareAgent.info("GetLastAcquisitionData -> HW", strLogSource);
            return m_HwProxy.HW_GetLastAcquisitionData();
        }

        #endregion
    }
}
