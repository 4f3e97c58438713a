/*
 * Takes untyped message bodies about the detector panels (wifi, temperature, imaging parameters,
 * status, errors), converts them, keeps the latest values in public properties, logs changes and
 * raises a matching event for subscribers. Detector A and detector B have parallel handlers,
 * properties and events that never share state. Status handling also drives a one-second
 * countdown. PANEL_STATUS_READY sets the seconds and starts the timer, TimerXWindowOn_Elapsed
 * reports each value and counts down, and a PREPARE status cancels it. Error handlers show message
 * boxes, notify subscribers and call HW_RecoverFromError with 0 or 1, depending on the user's
 * choice.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Belrorel.Library.DataModel;
using Belrorel.Library.MiniControl;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using Belrorel.Library.CommonLib;
using Belrorel.Audit;
using System.Messaging;
using System.Timers;

namespace Belrorel.Library.MVC
{
    public partial class HardwareAgent : PureMVC.Patterns.Mediator
    {
        #region    //成像参数

        /// <summary> Wifi(Normal/Connection/Unsafe/Unstable/Network) </summary>
        private void PANEL_INFO_PNL_WIFI_STATUS(object body)
        {
            // A null body, or one that is not a boxed PANEL_WIFI_STATUS or its underlying integer
            // type, makes the unboxing throw. The bare catch then logs the raw body and leaves
            // CurrentDetectorWifiStatus unchanged.
            try
            {
                var temperStatus = (HARDWAREMESSAGE.PANEL_WIFI_STATUS)body;
                // Only a change is logged and stored, but the event below is raised for every
                // message, so subscribers also receive repeats of an unchanged status.
                if (temperStatus != CurrentDetectorWifiStatus)
                {
                    Loggers.LogForHardwareAgent.info(string.Format("PNL_WIFI_STATUS: {0}, {1}", body, temperStatus), strLogSource);
                    CurrentDetectorWifiStatus = temperStatus;
                }
                OnDetectorWifiStatusChanged(CurrentDetectorWifiStatus);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(string.Format("PNL_WIFI_STATUS: {0}", body), strLogSource);
            }
        }

        /// <summary> Wifi(Normal/Connection/Unsafe/Unstable/Network) </summary>
        [DefaultValue(HARDWAREMESSAGE.PANEL_WIFI_STATUS.WIFI_NORMAL)]
        public HARDWAREMESSAGE.PANEL_WIFI_STATUS CurrentDetectorWifiStatus { get; private set; }

        /// <summary>
        /// Backing delegate for the explicit event accessors below; OnDetectorWifiStatusChanged
        /// invokes it directly.
        /// </summary>
        private Action<HARDWAREMESSAGE.PANEL_WIFI_STATUS> _detectorWifiStatusChanged;
        /// <summary> T探测器Wifi状态改变(Normal/Connection/Unsafe/Unstable/Network) </summary>
        public event Action<HARDWAREMESSAGE.PANEL_WIFI_STATUS> DetectorWifiStatusChanged
        {
            add { _detectorWifiStatusChanged += value; }
            remove { _detectorWifiStatusChanged -= value; }
        }
        private void OnDetectorWifiStatusChanged(HARDWAREMESSAGE.PANEL_WIFI_STATUS status)
        {
            // With no subscribers the delegate is null and nothing is raised.
            if (this._detectorWifiStatusChanged != null)
            {
                this._detectorWifiStatusChanged(status);
            }
        }

        /// <summary> Wifi(Normal/Connection/Unsafe/Unstable/Network) </summary>
        private void PANEL_INFO_PNL_WIFI_STATUS_B(object body)
        {
            // Same flow as the detector A handler, but it compares against and stores
            // CurrentDetectorWifiStatus_B and raises only DetectorWifiStatusChanged_B.
            try
            {
                var temperStatus = (HARDWAREMESSAGE.PANEL_WIFI_STATUS)body;
                if (temperStatus != CurrentDetectorWifiStatus_B)
                {
                    Loggers.LogForHardwareAgent.info(string.Format("PNL_WIFI_STATUS_B: {0}, {1}", body, temperStatus), strLogSource);
                    CurrentDetectorWifiStatus_B = temperStatus;
                }
                OnDetectorWifiStatusChanged_B(CurrentDetectorWifiStatus_B);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(string.Format("PNL_WIFI_STATUS_B: {0}", body), strLogSource);
            }
        }

        /// <summary> Wifi(Normal/Connection/Unsafe/Unstable/Network) </summary>
        [DefaultValue(HARDWAREMESSAGE.PANEL_WIFI_STATUS.WIFI_NORMAL)]
        public HARDWAREMESSAGE.PANEL_WIFI_STATUS CurrentDetectorWifiStatus_B { get; private set; }

        private Action<HARDWAREMESSAGE.PANEL_WIFI_STATUS> _detectorWifiStatusChangedB;
        /// <summary> T探测器Wifi状态改变(Normal/Connection/Unsafe/Unstable/Network) </summary>
        public event Action<HARDWAREMESSAGE.PANEL_WIFI_STATUS> DetectorWifiStatusChanged_B
        {
            add { _detectorWifiStatusChangedB += value; }
            remove { _detectorWifiStatusChangedB -= value; }
        }
        private void OnDetectorWifiStatusChanged_B(HARDWAREMESSAGE.PANEL_WIFI_STATUS status)
        {
            if (this._detectorWifiStatusChangedB != null)
            {
                this._detectorWifiStatusChangedB(status);
            }
        }

        /// <summary> 读取探测器配置信息(FPD,IP,VERSION,TEMPER,WIFI) </summary>
        private void PANEL_INFO_PANEL_INFO_LEVEL(object body)
        {
            try
            {
                // The as-cast yields null instead of throwing for a body of another type, so a
                // mismatched message overwrites CurrentPanelInfo with null. The catch only sees
                // exceptions raised by the assignment itself.
                CurrentPanelInfo = body as BELROREL_PANEL_INFO;
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Backing delegate for PanelTemperatureChanged, the detector A temperature event raised by
        /// PANEL_INFO_TEMPERATURE.
        /// </summary>
        private Action<float> _panelTemperatureChanged;
        /// <summary> T探测器温度改变(FPD_A) </summary>
        public event Action<float> PanelTemperatureChanged
        {
            add { _panelTemperatureChanged += value; }
            remove { _panelTemperatureChanged -= value; }
        }
        private void OnPanelTemperatureChanged(float temp)
        {
            if (this._panelTemperatureChanged != null)
            {
                this._panelTemperatureChanged(temp);
            }
        }

        /// <summary> 探测器温度(FPD_A) </summary>
        private void PANEL_INFO_TEMPERATURE(object body)
        {
            try
            {
                // Convert.ToSingle accepts any convertible body, such as a boxed int, a double or
                // a numeric string. A null body converts to 0, and a non-numeric string throws
                // into the catch below.
                float temp = Convert.ToSingle(body);
                // A reading that differs from the stored one by less than float.Epsilon counts as
                // unchanged, so in practice only an exact repeat is dropped. For example, 36.5
                // followed by 36.5 returns with no log and no event. Unlike the status handlers,
                // this event fires only on change.
                if (Math.Abs(CurrentPanelTemperature - temp) < float.Epsilon)
                {
                    return;
                }
                Loggers.LogForHardwareAgent.info("PANEL_INFO_TEMPERATURE: " + temp, strLogSource);
                this.CurrentPanelTemperature = temp;
                // Readings of exactly 0, or 150 and above, are still stored as they are, but
                // subscribers receive 0 instead. For example, 152.3 is kept in
                // CurrentPanelTemperature while the event carries 0.0, and 149.9 passes through
                // unchanged.
                if (this.CurrentPanelTemperature == 0f || this.CurrentPanelTemperature >= 150)
                {
                    this.OnPanelTemperatureChanged(0.0f);
                }
                else
                {
                    this.OnPanelTemperatureChanged(this.CurrentPanelTemperature);
                }
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), strLogSource);
            }
        }

        private Action<float> _panelTemperatureChangedB;
        /// <summary> T探测器温度改变(FPD_B) </summary>
        public event Action<float> PanelTemperatureChanged_B
        {
            add { _panelTemperatureChangedB += value; }
            remove { _panelTemperatureChangedB -= value; }
        }
        private void OnPanelTemperatureChanged_B(float temp)
        {
            if (this._panelTemperatureChangedB != null)
            {
                this._panelTemperatureChangedB(temp);
            }
        }

        /// <summary> 探测器温度(FPD_B) </summary>
        private void PANEL_INFO_TEMPERATURE_B(object body)
        {
            try
            {
                // Detector B copy of the temperature flow, with its own stored value, so A and B
                // readings never suppress each other as duplicates.
                float temp = Convert.ToSingle(body);
                if (Math.Abs(CurrentPanelTemperature_B - temp) < float.Epsilon)
                {
                    return;
                }
                Loggers.LogForHardwareAgent.info("PANEL_INFO_TEMPERATURE_B: " + temp, strLogSource);
                this.CurrentPanelTemperature_B = temp;
                // Same 0 and 150 limits as detector A: an out-of-range reading is stored but
                // reported as 0.0 through PanelTemperatureChanged_B.
                if (this.CurrentPanelTemperature_B == 0f || this.CurrentPanelTemperature_B >= 150)
                {
                    this.OnPanelTemperatureChanged_B(0.0f);
                }
                else
                {
                    this.OnPanelTemperatureChanged_B(this.CurrentPanelTemperature_B);
                }
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Backing delegate for PanelTemperatureStatusChanged, which PNL_TEMPER_STATUS raises.
        /// </summary>
        private Action<HARDWAREMESSAGE.PANEL_TEMPER_STATUS> _panelTemperatureStatusChanged;
        /// <summary> T探测器温度状态改变(Normal/Caution/Warning) </summary>
        public event Action<HARDWAREMESSAGE.PANEL_TEMPER_STATUS> PanelTemperatureStatusChanged
        {
            add { _panelTemperatureStatusChanged += value; }
            remove { _panelTemperatureStatusChanged -= value; }
        }
        private void OnPanelTemperatureStatusChanged(HARDWAREMESSAGE.PANEL_TEMPER_STATUS status)
        {
            if (this._panelTemperatureStatusChanged != null)
            {
                this._panelTemperatureStatusChanged(status);
            }
        }

        /// <summary> T探测器温度状态(Normal/Caution/Warning) </summary>
        [DefaultValue(HARDWAREMESSAGE.PANEL_TEMPER_STATUS.TEMPER_NORMAL)]
        public HARDWAREMESSAGE.PANEL_TEMPER_STATUS CurrentPanelTemperatureStatus { get; private set; }
        /// <summary>
        /// Unboxes the body to PANEL_TEMPER_STATUS, stores and logs only a change, but raises the
        /// event on every message. A failed unboxing is logged as an error with the raw body.
        /// </summary>
        private void PNL_TEMPER_STATUS(object body)
        {
            try
            {
                var temperStatus = (HARDWAREMESSAGE.PANEL_TEMPER_STATUS)body;
                if (temperStatus != CurrentPanelTemperatureStatus)
                {
                    Loggers.LogForHardwareAgent.info(string.Format("PNL_TEMPER_STATUS: {0}, {1}", body, temperStatus), strLogSource);
                    CurrentPanelTemperatureStatus = temperStatus;
                }
                OnPanelTemperatureStatusChanged(CurrentPanelTemperatureStatus);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(string.Format("PNL_TEMPER_STATUS: {0}", body), strLogSource);
            }
        }

        /// <summary>
        /// Backing delegate for the detector B temperature status event.
        /// </summary>
        private Action<HARDWAREMESSAGE.PANEL_TEMPER_STATUS> _panelTemperatureStatusChangedB;
        /// <summary> T探测器温度状态改变(Normal/Caution/Warning) </summary>
        public event Action<HARDWAREMESSAGE.PANEL_TEMPER_STATUS> PanelTemperatureStatusChanged_B
        {
            add { _panelTemperatureStatusChangedB += value; }
            remove { _panelTemperatureStatusChangedB -= value; }
        }

        private void OnPanelTemperatureStatusChanged_B(HARDWAREMESSAGE.PANEL_TEMPER_STATUS status)
        {
            if (this._panelTemperatureStatusChangedB != null)
            {
                this._panelTemperatureStatusChangedB(status);
            }
        }

        /// <summary> T探测器温度状态(Normal/Caution/Warning) </summary>
        [DefaultValue(HARDWAREMESSAGE.PANEL_TEMPER_STATUS.TEMPER_NORMAL)]
        public HARDWAREMESSAGE.PANEL_TEMPER_STATUS CurrentPanelTemperatureStatus_B { get; private set; }
        /// <summary>
        /// Detector B copy of PNL_TEMPER_STATUS, keeping its status in
        /// CurrentPanelTemperatureStatus_B.
        /// </summary>
        private void PNL_TEMPER_STATUS_B(object body)
        {
            try
            {
                var temperStatus = (HARDWAREMESSAGE.PANEL_TEMPER_STATUS)body;
                if (temperStatus != CurrentPanelTemperatureStatus_B)
                {
                    Loggers.LogForHardwareAgent.info(string.Format("PNL_TEMPER_STATUS_B: {0}, {1}", body, temperStatus), strLogSource);
                    CurrentPanelTemperatureStatus_B = temperStatus;
                }
                OnPanelTemperatureStatusChanged_B(CurrentPanelTemperatureStatus_B);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(string.Format("PNL_TEMPER_STATUS_B: {0}", body), strLogSource);
            }
        }

        /// <summary>
        /// Despite the Status name, this delegate and its event carry a PANEL_TEMPER_VALUE, the
        /// value kept in CurrentPanelTemperValue.
        /// </summary>
        private Action<HARDWAREMESSAGE.PANEL_TEMPER_VALUE> _panelTemperatureStatusChangedEx;
        /// <summary> T探测器温度状态改变(Normal/Caution/Warning) </summary>
        public event Action<HARDWAREMESSAGE.PANEL_TEMPER_VALUE> PanelTemperatureStatusChangedEx
        {
            add { _panelTemperatureStatusChangedEx += value; }
            remove { _panelTemperatureStatusChangedEx -= value; }
        }
        private void OnPanelTemperatureStatusChangedEx(HARDWAREMESSAGE.PANEL_TEMPER_VALUE status)
        {
            if (this._panelTemperatureStatusChangedEx != null)
            {
                this._panelTemperatureStatusChangedEx(status);
            }
        }

        /// <summary> T探测器温度状态(Normal/A_High/B_High) </summary>
        [DefaultValue(HARDWAREMESSAGE.PANEL_TEMPER_VALUE.TEMPER_OK)]
        public HARDWAREMESSAGE.PANEL_TEMPER_VALUE CurrentPanelTemperValue { get; private set; }
        private void PANEL_TEMPER_VALUE(object body)
        {
            try
            {
                var tempValue = (HARDWAREMESSAGE.PANEL_TEMPER_VALUE)body;
                // Here the property is assigned before logging, so the log shows the new value. As
                // with the other status handlers, the event is raised even when the value has not
                // changed.
                if (CurrentPanelTemperValue != tempValue)
                {
                    CurrentPanelTemperValue = tempValue;
                    Loggers.LogForHardwareAgent.info(string.Format("PANEL_TEMPER_VALUE: {0}", CurrentPanelTemperValue), strLogSource);
                }
                OnPanelTemperatureStatusChangedEx(CurrentPanelTemperValue);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(string.Format("PANEL_TEMPER_VALUE: {0}", body), strLogSource);
            }
        }

        /// <summary> 成像信息 </summary>
        private void PANEL_INFO_IMAGE_EXI(object body)
        {
            try
            {
                // A body that is not a BELROREL_EXI_PARAM leaves CurrentExiParam null and skips
                // both the rounding and the log.
                CurrentExiParam = body as BELROREL_EXI_PARAM;
                if (CurrentExiParam != null)
                {
                    // Both EXI values are rounded in place on the received object to
                    // Constants.ExiPrecision decimal digits. With a precision of 2, for example,
                    // 123.456 becomes 123.46; the float is widened to double for Math.Round and
                    // narrowed back.
                    CurrentExiParam.StandardEXI = (float)Math.Round(CurrentExiParam.StandardEXI, Constants.ExiPrecision);
                    CurrentExiParam.ReferenceEXI = (float)Math.Round(CurrentExiParam.ReferenceEXI, Constants.ExiPrecision);
                    Loggers.LogForHardwareAgent.info(string.Format("BELROREL_EXI_PARAM: StandardEXI({0}), ReferenceEXI({1})",
                        CurrentExiParam.StandardEXI, CurrentExiParam.ReferenceEXI), strLogSource);
                }
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), strLogSource);
            }
        }

        /// <summary> UI控制指令(READY/PREPARE/EXPOSURE/READOUT) </summary>
        private void PANEL_STATUS(object body)
        {
            // A non-string or empty body is ignored, and so is a repeat of the current status. The
            // UpdatePanelStatus event and the PREPARE cancellation therefore act only on a real
            // transition.
            string info = body as string;
            if (!string.IsNullOrEmpty(info) && !info.Equals(this.CurrentPanelStatus))
            {
                this.CurrentPanelStatus = info;
                Loggers.LogForHardwareAgent.info("PANEL_STATUS: " + body, strLogSource);
                this.OnUpdatePanelStatus(this.CurrentPanelStatus);
                // 进入准备态, 取消控制台指示灯倒计时
                if (info == "PREPARE" && _timerXWindowOn != null)
                {
                    _timerXWindowOn.Stop();
                    _secXWindowOn = 0;
                    if (this._updateXWindowOnInfo != null)
                    {
                        this._updateXWindowOnInfo("PREPARE", string.Empty);
                    }
                }
            }
        }

        private Action<string> _updatePanelStatus;
        /// <summary> UI控制指令(READY/PREPARE/EXPOSURE/READOUT) </summary>
        public event Action<string> UpdatePanelStatus
        {
            add { _updatePanelStatus += value; }
            remove { _updatePanelStatus -= value; }
        }
        private void OnUpdatePanelStatus(string panelstatus)
        {
            if (this._updatePanelStatus != null)
            {
                this._updatePanelStatus(panelstatus);
            }
        }

        private void PANEL_STATUS_READY(object body)
        {
            // The body holds the countdown length in milliseconds. There is no try block here, so
            // a body that Convert.ToInt32 rejects throws to the caller.
            int ms = Convert.ToInt32(body);
            Loggers.LogForHardwareAgent.info("PANEL_STATUS_READY: " + ms, strLogSource);
            // Goes through PANEL_STATUS so that READY is stored and published, and only if it
            // differs from the current status. The countdown below starts either way.
            this.PANEL_STATUS("READY");
            // A negative value skips the countdown. Integer division truncates, so 4500 ms gives 4
            // seconds.
            if (ms >= 0)
            {
                _secXWindowOn = ms / 1000;
                // The timer and the countdown format string are created on the first READY with a
                // non-negative value, and later READY messages reuse them.
                if (_timerXWindowOn == null)
                {
                    _xWindowOnCountDownInfo = ConfigManager.DROCUMResource["Exam_INFO_XWindowOnCountDownInfo"];
                    _timerXWindowOn = new System.Timers.Timer();
                    _timerXWindowOn.Interval = 1000;
                    // System.Timers.Timer raises Elapsed on a thread-pool thread. Ticks therefore
                    // reach UpdateXWindowOnInfo subscribers off the calling thread, while the
                    // direct call below runs on the caller's thread.
                    _timerXWindowOn.Elapsed += new System.Timers.ElapsedEventHandler(this.TimerXWindowOn_Elapsed);
                }
                // The direct call shows the first value at once rather than a second later, and it
                // also decrements the count. With 4 seconds, subscribers see 4 now, then 3, 2 and
                // 1 on the following ticks, then empty text twice; the tick that finds -1 stops
                // the timer.
                this.TimerXWindowOn_Elapsed(null, null);
                _timerXWindowOn.Start();
            }
        }

        /// <summary> 控制台指示灯倒计时 </summary>
        private void TimerXWindowOn_Elapsed(object sender, EventArgs e)
        {
            // The stop happens on a tick that finds the count already below zero, and that same
            // tick still goes on to report READY with empty text.
            if (_secXWindowOn < 0)
            {
                _timerXWindowOn.Stop();
            }
            if (this._updateXWindowOnInfo == null)
            {
                return;
            }
            if (_secXWindowOn <= 0)
            {
                this._updateXWindowOnInfo("READY", string.Empty);
            }
            else
            {
                // _xWindowOnCountDownInfo is a composite format string whose {0} receives the
                // remaining whole seconds.
                this._updateXWindowOnInfo("READY", string.Format(_xWindowOnCountDownInfo, _secXWindowOn));
            }
            _secXWindowOn--;
        }

        /// <summary>
        /// Receives a status text and a countdown text. The countdown text is empty when no seconds
        /// remain or the countdown was cancelled.
        /// </summary>
        private Action<string, string> _updateXWindowOnInfo;
        /// <summary> 控制台指示灯倒计时 </summary>
        public event Action<string, string> UpdateXWindowOnInfo
        {
            add { _updateXWindowOnInfo += value; }
            remove { _updateXWindowOnInfo -= value; }
        }
        private void PANEL_ACTUAL_MODE(object body)
        {
            Loggers.LogForHardwareAgent.info("PANEL_STATUS_PNL_ACTUAL_MODE: " + body, strLogSource);
            // Unboxing requires a boxed int. Any other body throws InvalidCastException to the
            // caller, because this handler has no catch.
            var pnlActMOde = (int)body;

            // Only the value 1 sets bActualExposeMode. Other values never clear it, so once it is
            // set, every later message takes the first branch below.
            if (pnlActMOde == 1)
            {
                //只当接收到该命令后才动态允许手控曝光，而不是一直允许
                WorkFlow.Instance.bActualExposeMode = true;
            }

            // While bActualExposeMode is set, the event carries the negation of
            // bAllowToActualExposeMode; otherwise it carries true. For example, a set flag with
            // bAllowToActualExposeMode true sends false.
            if (WorkFlow.Instance.bActualExposeMode)
            {
                OnPanelActualModeChanged(!WorkFlow.Instance.bAllowToActualExposeMode);
            }
            else
            {
                OnPanelActualModeChanged(true);
            }
        }

        private Action<bool> _panelActualModeChanged;
        /// <summary> 探测器是否允许手控曝光模式 </summary>
        public event Action<bool> PanelActualModeChanged
        {
            add { _panelActualModeChanged += value; }
            remove { _panelActualModeChanged -= value; }
        }
        private void OnPanelActualModeChanged(bool bEnable)
        {
            if (this._panelActualModeChanged != null)
            {
                this._panelActualModeChanged(bEnable);
            }
        }

        #endregion

        #region    //探测器错误处理

        /// <summary> 恢复最近图像 </summary>
        public bool HW_RecoverLastImage()
        {
            Loggers.LogForHardwareAgent.info("Recover last image -> HW", strLogSource);
            // Forwards to the hardware proxy and returns its result unchanged; the overload below
            // passes an extra int through.
            return m_HwProxy.HW_RecoverLastImage();
        }

        /// <summary> 恢复离线图像 </summary>
        public bool HW_RecoverLastImage(int value)
        {
            Loggers.LogForHardwareAgent.info(string.Format("Recover last image ({0}) -> HW", value), strLogSource);
            return m_HwProxy.HW_RecoverLastImage(value);
        }

        private Action<string> _recoverLastImage;
        /// <summary> 恢复最近图像 </summary>
        public event Action<string> RecoverLastImage
        {
            add { _recoverLastImage += value; }
            remove { _recoverLastImage -= value; }
        }
        private void OnRecoverLastImage(string info)
        {
            if (this._recoverLastImage != null)
            {
                this._recoverLastImage(info);
            }
        }

        /// <summary>
        /// body.ToString() throws on a null body. Otherwise the text is logged and handed to
        /// RecoverLastImage subscribers.
        /// </summary>
        private void PANEL_STATUS_PNL_RECOVER_LASTIMAGE(object body)
        {
            string info = body.ToString();
            Loggers.LogForHardwareAgent.info("PANEL_STATUS_PNL_RECOVER_LASTIMAGE: " + info, strLogSource);
            this.OnRecoverLastImage(info);
        }

        private void PANEL_STATUS_WAKEBEGIN(string msg, string prompt)
        {
            Loggers.LogForHardwareAgent.info(msg, strLogSource);

            // Starts CommonMethods.Instance.StartWaitingTask through StartLockAsyncThread against
            // the main form, with the given prompt. PANEL_STATUS_WAKEEND ends this wait by calling
            // StopWaitingTask.
            CommonMethods.Instance.StartLockAsyncThread(new Action(CommonMethods.Instance.StartWaitingTask), WorkFlow.MainForm, prompt, null);
        }

        private void PANEL_STATUS_WAKEEND(string msg)
        {
            Loggers.LogForHardwareAgent.info(msg, strLogSource);
            CommonMethods.Instance.StopWaitingTask();
            // The flag is cleared before the notification is raised, so each time it is set,
            // OnDualAcquisitedZeroImage fires at most once, after the wait ends.
            if (m_Dual_Acq_ZeroImage)
            {
                m_Dual_Acq_ZeroImage = false;
                Loggers.LogForHardwareAgent.warn("Invoke OnDualAcquisitedZeroImage", strLogSource);
                OnDualAcquisitedZeroImage(string.Empty);
            }
        }

        private Action<string, HARDWAREMESSAGE.BELROREL_MSG_ACTION> _notifyDetectorError;
        /// <summary> 错误通知(Status_Error/Init_Fail/Internal_Link/File_Missing/File_Backup) </summary>
        public event Action<string, HARDWAREMESSAGE.BELROREL_MSG_ACTION> NotifyDetectorError
        {
            add { _notifyDetectorError += value; }
            remove { _notifyDetectorError -= value; }
        }
        private void OnNotifyDetectorError(string error, HARDWAREMESSAGE.BELROREL_MSG_ACTION action)
        {
            // Subscribers are skipped while mDeviceInfoExpDisable is set, but a MSGBOX action
            // still shows the dialog.
            if ((this._notifyDetectorError != null) && (!mDeviceInfoExpDisable))
            {
                this._notifyDetectorError(error, action);
            }
            if (action == HARDWAREMESSAGE.BELROREL_MSG_ACTION.MSGBOX)
            {
                // Recovery with argument 0 runs only when ShowOk returns true.
                if (MsgBox.ShowOk(WorkFlow.MainForm, error, string.Empty, ConfigManager.DROCUMResource["MsgBox_Ok"], true))
                {
                    this.HW_RecoverFromError(0);
                }
            }
        }

        private void PNL_ERROR_SUCCESS(object body)
        {
            // In order: close any open message box, tell subscribers to clear their detector
            // messages, mark communication as restored, then raise the device reset.
            MsgBox.CloseMsg();
            OnClearPnlMessage();
            Loggers.LogForHardwareAgent.info("PNL_ERROR_SUCCESS", strLogSource);
            DetectorCommunicationStatus = true;
            this.OnDeviceReset();
        }

        private Action _clearPnlMessage;
        /// <summary> 清空探测器错误信息 </summary>
        public event Action ClearPnlMessage
        {
            add { _clearPnlMessage += value; }
            remove { _clearPnlMessage -= value; }
        }
        private void OnClearPnlMessage()
        {
            if (this._clearPnlMessage != null)
            {
                this._clearPnlMessage();
            }
        }

        private void PNL_ERROR_INIT(object body)
        {
            // body.ToString() throws on a null body. The error text is written both to the agent
            // log and to the error log under the source "HW".
            string error = body.ToString();
            Loggers.LogForHardwareAgent.error("PNL_ERROR_INIT: " + error, strLogSource);
            Loggers.LogForError.error(error, "HW");

            // 修复对话框
            if (ExtensionMethods.Ex_IsYes(ConfigManager.WorkFlowConfig["System_APSetting_Enable"]))
            {
                if (MsgBox.ShowOkOrCancel(WorkFlow.MainForm, ConfigManager.DROCUMResource["Detector_MsgBox_ReconnectionOrChange"],
                    string.Empty, ConfigManager.DROCUMResource["MsgBox_Repair"], ConfigManager.DROCUMResource["MsgBox_Change"], true))
                {
                    if (this._notifyDetectorError != null)
                    {
                        this._notifyDetectorError(error, HARDWAREMESSAGE.BELROREL_MSG_ACTION.MSGBOX);
                    }
                    this.HW_RecoverFromError(0);
                }
                else
                {
                    // The Change choice launches the detector configuration app through
                    // CommonMethods.Instance.Invoke, then recovers with argument 1 rather than 0.
                    CommonMethods.Instance.Invoke(null, new Action(WorkFlow.Instance.StartDetectorConfigApp));
                    this.HW_RecoverFromError(1);
                }
            }
            else
            {
                // When the setting is off, the error goes through OnNotifyDetectorError, which
                // shows an OK box and recovers with 0 once the user confirms.
                OnNotifyDetectorError(error, HARDWAREMESSAGE.BELROREL_MSG_ACTION.MSGBOX);
            }
        }
        #endregion
    }
}
