/*
 * Turns messages from a native hardware interface into PureMVC notifications, and turns the
 * application's hardware requests into calls on that interface. The constructor subscribes three
 * handlers to events of the single HWInterface instance. Each handler unboxes a Windows Forms
 * Message, picks a branch by Msg and then by the WParam subcode, reads LParam as an int, a string,
 * a float or a marshalled structure, and sends a named notification with that value. Some branches
 * also write shared state: the static fValue and several WorkFlow.Instance properties, among them
 * the dual-energy parameter list, whose first-exposure message must come before the second. The
 * public HW_ methods pass their arguments to the interface, at most converting them, and return
 * its bool result.
 */
using DROCService.Contract;
using HardwareInterfaceCLR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using PureMVC.Patterns;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.DataModel;
using Belrorel.Library.CommonLib;

namespace Belrorel.Library.MVC.Model
{
    /// <summary>
    /// PureMVC proxy that owns the hardware interface object. It is the point where hardware events
    /// enter the notification system and where hardware commands leave it.
    /// </summary>
    public class HardwareProxy : Proxy
    {

        /// <summary>
        /// Registration name handed to the Proxy base constructor. It is also passed as the source
        /// name on every log call in this class.
        /// </summary>
        public static readonly string NAME = "HardwareProxy";

        /// <summary>
        /// Message identifiers compared against Message.Msg. Most of them only choose a group, and
        /// the meaning inside a group comes from the WParam subcode.
        /// </summary>
        private const int MSG_UI_CALIBRATION_MODE = 2049;
        /// <summary>
        /// Only pHW_Event_ExpSeqEvent checks for this identifier. That handler ignores every other
        /// Msg value.
        /// </summary>
        private const int MSG_HW_SEQUENCE = 2124;
        private const int MSG_HW_NOTIFY = 2125;
        private const int MSG_PANEL_INFO = 2126;
        private const int MSG_PANEL_STATUS = 2127;
        private const int MSG_PANEL_ERROR = 2128;
        private const int MSG_GEN_PARAM = 2129;
        private const int MSG_GEN_WARN = 2132;
        private const int MSG_SYN_SID = 2134;
        private const int MSG_SYN_PARAM = 2135;
        private const int MSG_CODE_ENTER = 2138;
        private const int MSG_CODE_ERROR = 2139;
        private const int MSG_SYN_GRID = 2140;
        private const int MSG_SYN_FILTER = 2142;
        /// <summary>
        /// Only pHW_Event_ExpPostParam checks for this identifier. That handler ignores every other
        /// Msg value.
        /// </summary>
        private const int MSG_POST_DOSE_PARAM = 2144;
        private const int MSG_STITCH_PARAM = 2152;
        private const int MSG_OTC_PARAM = 2153;
        private const int MSG_HW_STATUS = 2156;
        private const int MSG_DUAL_ENERGY = 2175;

        /// <summary>
        /// Static, so every instance and all three handlers share it. Each float-reading branch
        /// overwrites it with the value it has just unmarshalled and then sends that value. The
        /// MSG_HW_STATUS branch reads it without writing it first.
        /// </summary>
        private static float fValue;

        /// <summary>
        /// Created with the field initializer, so it exists before the constructor body runs. Every
        /// public HW_ method and every event subscription goes through this one object.
        /// </summary>
        private readonly HWInterface pHW = new HWInterface();

        #region 构造函数
        /// <summary>
        /// Hooks the three handlers up at construction, so any event the interface raises after the
        /// proxy exists reaches them. Common parameters go to an instance method, while sequence
        /// and post-dose events go to static methods.
        /// </summary>
        public HardwareProxy() : base(NAME)
        {
            if (pHW != null)
            {
                pHW.Event_CommonParam += new delegate_CommonParamHandler(pHW_Event_CommonParam);
                pHW.Event_ExpSeqEvent += new delegate_ExpSeqEventHandler(pHW_Event_ExpSeqEvent);
                pHW.Event_ExpPostParam += new delegate_ExpPostParamHandler(pHW_Event_ExpPostParam);
            }
        }

        #endregion

        #region 初始化和退出
        /// <summary>
        /// Returns the interface's own success flag. Nothing else here depends on calling it,
        /// because the event handlers are already attached by the constructor.
        /// </summary>
        public bool HW_Init()
        {
            return pHW.HW_Init();
        }

        /// <summary>
        /// Forwards the shutdown request and returns its result. The event subscriptions made in
        /// the constructor stay in place.
        /// </summary>
        public bool HW_Exit()
        {
            return pHW.HW_Exit();
        }
        #endregion

        #region 硬件消息处理
        /// <summary>
        /// Unmarshals a single 4-byte float from the native address in LParam. The branches that
        /// carry a float value use this instead of treating LParam as an integer.
        /// </summary>
        private static float ReadFloat(IntPtr ptr)
        {
            return (float)Marshal.PtrToStructure(ptr, typeof(float));
        }

        /// <summary>
        /// Rounds through double to three decimals with Math.Round's default midpoint rule. For
        /// example, 0.12345f widens to about 0.1234500 and comes back as 0.123, because the fourth
        /// decimal is 4.
        /// </summary>
        private static float Round3(float value)
        {
            return Convert.ToSingle(Math.Round((double)value, 3));
        }

        /// <summary>
        /// Copies a marshalled dual-energy structure into the data-model type, passing the four
        /// integer fields through unchanged and rounding each of the eight float fields with
        /// Round3. logTitle only labels the debug line, so the first-exposure and second-exposure
        /// messages can be told apart in the log.
        /// </summary>
        private static Belrorel.Library.DataModel.BELROREL_GEN_DualEnergy_Parameter ReadDualEnergyParameter(IntPtr ptr, string logTitle)
        {
            HARDWAREMESSAGE.GenDualEnergyParameter raw = (HARDWAREMESSAGE.GenDualEnergyParameter)Marshal.PtrToStructure(ptr, typeof(HARDWAREMESSAGE.GenDualEnergyParameter));
            Belrorel.Library.DataModel.BELROREL_GEN_DualEnergy_Parameter parameter = new Belrorel.Library.DataModel.BELROREL_GEN_DualEnergy_Parameter
            {
                nWS = raw.nWS,
                nET = raw.nET,
                nFO = raw.nFO,
                nAECFieldSel = raw.nAECFieldSel,
                fAECDensity = Round3(raw.fAECDensity),
                fKV = Round3(raw.fKV),
                fMA = Round3(raw.fMA),
                fMS = Round3(raw.fMS),
                fMAS = Round3(raw.fMAS),
                fPostMS = Round3(raw.fPostMS),
                fPostMAS = Round3(raw.fPostMAS),
                fDAP = Round3(raw.fDAP)
            };
            // Logs the raw, unrounded values. The log can therefore show more decimals than the
            // object that is returned.
            Loggers.LogForHardwareProxy.debug(string.Format(logTitle + ":nWS({0}),nET({1}),nFO({2}),nAECFieldSel({3}),fAECDensity({4}), fKV({5}),fMA({6}),fMS({7}),fMAS({8}),fPostMS({9}),fPostMAS({10}),fDAP({11})",
                raw.nWS, raw.nET, raw.nFO, raw.nAECFieldSel, raw.fAECDensity, raw.fKV, raw.fMA, raw.fMS, raw.fMAS, raw.fPostMS, raw.fPostMAS, raw.fDAP), NAME);
            return parameter;
        }

        /// <summary>
        /// Handles every message group except the exposure sequence and post-dose groups. It is an
        /// instance method because some branches use the inherited SendNotification, while others
        /// go through MyFacade.getInstance(). A Msg value that matches no case is dropped silently.
        /// </summary>
        private void pHW_Event_CommonParam(ValueType message)
        {
            // Unboxes the payload. If anything other than a boxed Message is passed, the cast
            // throws InvalidCastException before any branch runs.
            Message msg = (Message)message;
            // Shared by every branch that reads a null-terminated string from LParam with
            // PtrToStringAuto.
            string text;
            switch (msg.Msg)
            {
                case MSG_UI_CALIBRATION_MODE:
                    // Calibration-mode subcodes. Subcodes 10 and 4 send a bare notification, and
                    // subcode 6 also passes the string at LParam. Any other subcode does nothing.
                    switch (msg.WParam.ToInt32())
                    {
                        case 10:
                            MyFacade.getInstance().SendNotification("NT_UI_CALIBRATION_MODE_BELROREL_FCALEXP");
                            break;
                        case 4:
                            MyFacade.getInstance().SendNotification("NT_UI_CALIBRATION_MODE_BELROREL_ACCEPT");
                            break;
                        case 6:
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_UI_CALIBRATION_MODE_BELROREL_REJECTACCEPTED", text);
                            break;
                    }
                    break;

                case MSG_HW_NOTIFY:
                    // Device notifications. Every handled subcode logs at info level before it
                    // notifies, so the log shows the same sequence the mediators receive.
                    switch (msg.WParam.ToInt32())
                    {
                        case 0:
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            Loggers.LogForHardwareProxy.info(string.Format("BELROREL_WARNING: {0}", text), NAME);
                            SendNotification("NT_HW_NOTIFY_BELROREL_WARNING", text);
                            break;
                        case 1:
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            Loggers.LogForHardwareProxy.info(string.Format("BELROREL_ERROR: {0}", text), NAME);
                            SendNotification("NT_HW_NOTIFY_BELROREL_ERROR", text);
                            break;
                        case 6:
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            Loggers.LogForHardwareProxy.info(string.Format("BELROREL_DEVICE_INFOR: {0}", text), NAME);
                            SendNotification("NT_HW_NOTIFY_BELROREL_DEVICE_INFOR", text);
                            break;
                        case 30:
                            // Reset carries no payload, so LParam is not read here.
                            Loggers.LogForHardwareProxy.info("BELROREL_DEVICE_RESET", NAME);
                            SendNotification("NT_HW_NOTIFY_BELROREL_DEVICE_RESET");
                            break;
                        case 2:
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            Loggers.LogForHardwareProxy.info(string.Format("BELROREL_WARNINGERROR: {0}", text), NAME);
                            SendNotification("NT_HW_NOTIFY_BELROREL_WARNINGERROR", text);
                            break;
                        case 8:
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            Loggers.LogForHardwareProxy.info(string.Format("BELROREL_DEVICE_INFOR_DISEXP: {0}", text), NAME);
                            SendNotification("NT_HW_NOTIFY_BELROREL_DEVICE_INFOR_DISEXP", text);
                            break;
                        case 31:
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            Loggers.LogForHardwareProxy.info(string.Format("BELROREL_DEVICE_INFOR_ENEXP: {0}", text), NAME);
                            SendNotification("NT_HW_NOTIFY_BELROREL_DEVICE_INFOR_ENEXP", text);
                            break;
                        // Subcodes 131 to 133 follow one workstation selection through begin,
                        // progress and end. Their LParam is an integer sent as is, not a pointer
                        // to a string.
                        case 131:
                            Loggers.LogForHardwareProxy.info(string.Format("BELROREL_DEVICE_SELECT_WS_BEGIN: {0}", msg.LParam.ToInt32()), NAME);
                            SendNotification("NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_BEGIN", msg.LParam.ToInt32());
                            break;
                        case 132:
                            Loggers.LogForHardwareProxy.info(string.Format("BELROREL_DEVICE_SELECT_WS_ING: {0}", msg.LParam.ToInt32()), NAME);
                            SendNotification("NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_ING", msg.LParam.ToInt32());
                            break;
                        case 133:
                            Loggers.LogForHardwareProxy.info(string.Format("BELROREL_DEVICE_SELECT_WS_END: {0}", msg.LParam.ToInt32()), NAME);
                            SendNotification("NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_END", msg.LParam.ToInt32());
                            break;
                    }
                    break;

                case MSG_PANEL_INFO:
                    // Panel information subcodes. The LParam content depends on the subcode: a
                    // structure pointer, a string pointer, a float pointer or a plain integer.
                    switch (msg.WParam.ToInt32())
                    {
                        case 24:
                            // The calibration info branch catches exceptions from marshalling and
                            // from notification delivery, logs them to the exception logger and
                            // continues. A bad pointer therefore does not end the handler here.
                            try
                            {
                                Loggers.LogForHardwareProxy.debug("BELROREL_PANEL_CALIB_INFO......", NAME);
                                HARDWAREMESSAGE.BELROREL_CALIB_INFO calib = (HARDWAREMESSAGE.BELROREL_CALIB_INFO)Marshal.PtrToStructure(msg.LParam, typeof(HARDWAREMESSAGE.BELROREL_CALIB_INFO));
                                Belrorel.Library.DataModel.BELROREL_CALIB_INFO calibInfo = new Belrorel.Library.DataModel.BELROREL_CALIB_INFO
                                {
                                    nPanelIndex = calib.nPanelIndex,
                                    nCalibrationIndex = calib.nCalibrationIndex,
                                    strDetectorType = calib.strDetectorType
                                };
                                MyFacade.getInstance().SendNotification("NT_PANEL_INFO_BELROREL_PANEL_CALIB_INFO", calibInfo);
                                Loggers.LogForHardwareProxy.debug("BELROREL_PANEL_CALIB_INFO done", NAME);
                            }
                            catch (Exception ex)
                            {
                                Loggers.LogForException.error(ex.ToString(), NAME);
                            }
                            break;
                        case 0:
                            {
                                // Unlike the calibration info branch, this one has no try block.
                                // An exception from marshalling or date parsing propagates out of
                                // the event handler.
                                HARDWAREMESSAGE.BELROREL_PANEL_INFO panel = (HARDWAREMESSAGE.BELROREL_PANEL_INFO)Marshal.PtrToStructure(msg.LParam, typeof(HARDWAREMESSAGE.BELROREL_PANEL_INFO));
                                Belrorel.Library.DataModel.BELROREL_PANEL_INFO panelInfo = new Belrorel.Library.DataModel.BELROREL_PANEL_INFO
                                {
                                    nColumn = panel.nColumn,
                                    nRow = panel.nRow,
                                    nBits = panel.nBits,
                                    fDetectorTemperature = panel.fDetectorTemperature,
                                    fDetectorElementPhysicalSize = panel.fDetectorElementPhysicalSize,
                                    fDetectorElementSpacing = panel.fDetectorElementSpacing,
                                    strDetectorType = panel.sDetectorType,
                                    strSeriesNum = "",
                                    strVendor = "",
                                    strDetectorID = panel.sDetectorID,
                                    strDetectorBinning = panel.sDetectorBinning
                                };
                                // The calibration date is set only when the native string is
                                // non-empty. Otherwise the property keeps whatever default the
                                // data-model type gives it. Convert.ToDateTime parses with the
                                // current culture and throws FormatException on text it cannot
                                // read.
                                if (!string.IsNullOrEmpty(panel.sLastCalibrationDateTime))
                                {
                                    panelInfo.dtLastCalibrationDateTime = Convert.ToDateTime(panel.sLastCalibrationDateTime);
                                }
                                MyFacade.getInstance().SendNotification("NT_PANEL_INFO_PANEL_INFO_LEVEL", panelInfo);
                                break;
                            }
                        case 10:
                            {
                                // Preview image. It uses the same structure and mapping as subcode
                                // 1, but always goes to the preview notification whatever its
                                // image type.
                                HARDWAREMESSAGE.BELROREL_IMAGE_INFO image = (HARDWAREMESSAGE.BELROREL_IMAGE_INFO)Marshal.PtrToStructure(msg.LParam, typeof(HARDWAREMESSAGE.BELROREL_IMAGE_INFO));
                                Belrorel.Library.DataModel.BELROREL_IMAGE_INFO imageInfo = new Belrorel.Library.DataModel.BELROREL_IMAGE_INFO
                                {
                                    nBits = image.nBits,
                                    nHeight = image.nHeight,
                                    nWidth = image.nWidth,
                                    pwData = image.pwData,
                                    nimageType = image.nimageType
                                };
                                Loggers.LogForHardwareProxy.info(string.Format("PANEL_RREVIEW_DATA_LEVEL: Width({0}), Height({1}), Bits({2}), ImageType({3})",
                                    imageInfo.nWidth, imageInfo.nHeight, imageInfo.nBits, imageInfo.nimageType), NAME);
                                MyFacade.getInstance().SendNotification("NT_PANEL_INFO_PANEL_PREVIEW_DATA_LEVEL", imageInfo);
                                break;
                            }
                        case 1:
                            {
                                // Final image data. The notification name is chosen from
                                // nimageType: 0 goes to the panel data notification and any other
                                // value to the calibration data notification. For example, a
                                // structure with nimageType 2 is sent as calibration data.
                                HARDWAREMESSAGE.BELROREL_IMAGE_INFO image = (HARDWAREMESSAGE.BELROREL_IMAGE_INFO)Marshal.PtrToStructure(msg.LParam, typeof(HARDWAREMESSAGE.BELROREL_IMAGE_INFO));
                                Belrorel.Library.DataModel.BELROREL_IMAGE_INFO imageInfo = new Belrorel.Library.DataModel.BELROREL_IMAGE_INFO
                                {
                                    nBits = image.nBits,
                                    nHeight = image.nHeight,
                                    nWidth = image.nWidth,
                                    pwData = image.pwData,
                                    nimageType = image.nimageType
                                };
                                Loggers.LogForHardwareProxy.info(string.Format("PANEL_DATA_LEVEL: Width({0}), Height({1}), Bits({2}), ImageType({3})",
                                    imageInfo.nWidth, imageInfo.nHeight, imageInfo.nBits, imageInfo.nimageType), NAME);
                                MyFacade.getInstance().SendNotification(imageInfo.nimageType == 0 ? "NT_PANEL_INFO_PANEL_DATA_LEVEL" : "NT_PANEL_INFO_CALIBRATION_DATA_LEVEL", imageInfo);
                                break;
                            }
                        case 2:
                            // The plain and _B variants of battery, Wi-Fi, temperature and status
                            // notifications come from separate subcodes. Each sends the integer at
                            // LParam unchanged.
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_BELROREL_PANEL_INFO_BATTERY_CHARGE", msg.LParam.ToInt32());
                            break;
                        case 11:
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_BELROREL_PANEL_INFO_BATTERY_CHARGE_B", msg.LParam.ToInt32());
                            break;
                        case 3:
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_BELROREL_PANEL_INFO_WIFI_LEVEL", msg.LParam.ToInt32());
                            break;
                        case 12:
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_BELROREL_PANEL_INFO_WIFI_LEVEL_B", msg.LParam.ToInt32());
                            break;
                        case 4:
                            {
                                Loggers.LogForHardwareProxy.info("BELROREL_PANEL_INFO_X_WINDOW", NAME);
                                // Sent as the raw marshalled structure, without copying it into a
                                // data-model type as the other structure branches do.
                                HARDWAREMESSAGE.BELROREL_PANEL_XRAY_WINDOW_INFO window = (HARDWAREMESSAGE.BELROREL_PANEL_XRAY_WINDOW_INFO)Marshal.PtrToStructure(msg.LParam, typeof(HARDWAREMESSAGE.BELROREL_PANEL_XRAY_WINDOW_INFO));
                                MyFacade.getInstance().SendNotification("NT_PANEL_INFO_BELROREL_PANEL_INFO_X_WINDOW", window);
                                break;
                            }
                        case 8:
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_BELROREL_PANEL_FLAT_IMAGE_CHECK", text);
                            break;
                        case 25:
                            // The temperature arrives as a pointer to a float, not as an integer
                            // in LParam. The value read is also left in the shared fValue.
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_BELROREL_PANEL_INFO_TEMPERATURE", fValue);
                            break;
                        case 26:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_BELROREL_PANEL_INFO_TEMPERATURE_B", fValue);
                            break;
                        case 105:
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_PNL_TEMPER_STATUS", msg.LParam.ToInt32());
                            break;
                        case 109:
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_PNL_TEMPER_STATUS_B", msg.LParam.ToInt32());
                            break;
                        case 111:
                            // Only LParam values 0 and 1 map to the OK and ERROR notifications,
                            // each sent with the matching enum value. Every other value is
                            // ignored.
                            switch (msg.LParam.ToInt32())
                            {
                                case 0:
                                    MyFacade.getInstance().SendNotification("NT_PANEL_TEMPER_VALUE_TEMPER_OK", HARDWAREMESSAGE.PANEL_TEMPER_VALUE.TEMPER_OK);
                                    break;
                                case 1:
                                    MyFacade.getInstance().SendNotification("NT_PANEL_TEMPER_VALUE_TEMPER_ERROR", HARDWAREMESSAGE.PANEL_TEMPER_VALUE.TEMPER_ERROR);
                                    break;
                            }
                            break;
                        case 107:
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_PNL_BATTERY_STATUS", msg.LParam.ToInt32());
                            break;
                        case 108:
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_PNL_BATTERY_STATUS_B", msg.LParam.ToInt32());
                            break;
                        case 106:
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_PNL_WIFI_STATUS", msg.LParam.ToInt32());
                            break;
                        case 110:
                            MyFacade.getInstance().SendNotification("NT_PANEL_INFO_PNL_WIFI_STATUS_B", msg.LParam.ToInt32());
                            break;
                        case 15:
                            // Exposure-index data is guarded like the calibration info branch: any
                            // exception is logged and swallowed.
                            try
                            {
                                HARDWAREMESSAGE.BELROREL_IMAGE_EXI exi = (HARDWAREMESSAGE.BELROREL_IMAGE_EXI)Marshal.PtrToStructure(msg.LParam, typeof(HARDWAREMESSAGE.BELROREL_IMAGE_EXI));
                                Belrorel.Library.DataModel.BELROREL_EXI_PARAM exiParam = new Belrorel.Library.DataModel.BELROREL_EXI_PARAM
                                {
                                    StandardEXI = exi.nImageStandardEXI,
                                    ReferenceEXI = exi.nImageReferenceEXI
                                };
                                Loggers.LogForHardwareProxy.info(string.Format("IMAGE_EXI: StandardEXI({0}), ReferenceEXI({1})", exiParam.StandardEXI, exiParam.ReferenceEXI), NAME);
                                MyFacade.getInstance().SendNotification("NT_PANEL_INFO_IMAGE_EXI", exiParam);
                            }
                            catch (Exception ex)
                            {
                                Loggers.LogForException.error(ex.ToString(), NAME);
                            }
                            break;
                        case 113:
                            // Starts the configuration file watcher on 1 and stops it on 0. Both
                            // paths log the same text, so the log line alone does not show which
                            // one ran. Other values do nothing.
                            switch (msg.LParam.ToInt32())
                            {
                                case 1:
                                    Loggers.LogForHardwareProxy.info("HARDWAREMESSAGE.PANEL_MONITOR.PANELXML_MONITOR", NAME);
                                    ConfigManager.StartFileWatcher();
                                    break;
                                case 0:
                                    Loggers.LogForHardwareProxy.info("HARDWAREMESSAGE.PANEL_MONITOR.PANELXML_MONITOR", NAME);
                                    ConfigManager.StopFileWatcher();
                                    break;
                            }
                            break;
                    }
                    break;

                case MSG_PANEL_STATUS:
                    // Panel status subcodes. Most of them send one shared NT_PANEL_STATUS
                    // notification with a state word, so a listener must tell states apart by the
                    // string body, not by the notification name.
                    switch (msg.WParam.ToInt32())
                    {
                        case 1:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_READY", msg.LParam.ToInt32());
                            break;
                        case 2:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "WINDOWON");
                            break;
                        case 3:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "WINDOWOFF");
                            break;
                        case 4:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "READING");
                            break;
                        case 5:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "PREPARE");
                            break;
                        case 6:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "STANDBY");
                            break;
                        case 7:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "ABORT");
                            break;
                        case 8:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "IMGREADY");
                            break;
                        case 9:
                            // Wake begin is split by LParam into initial, panel switch and X-ray
                            // window switch. Any other value falls to the generic notification
                            // through default, so no value is dropped.
                            switch (msg.LParam.ToInt32())
                            {
                                case 0:
                                    MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_WAKEBEGIN_INITIAL");
                                    break;
                                case 1:
                                    MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_WAKEBEGIN_SWITCH_PNL");
                                    break;
                                case 2:
                                    MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_WAKEBEGIN_SWITCH_XWINDOW");
                                    break;
                                default:
                                    MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_WAKEBEGIN");
                                    break;
                            }
                            break;
                        case 10:
                            // Wake end mirrors wake begin, with the same three LParam values and
                            // the same generic default.
                            switch (msg.LParam.ToInt32())
                            {
                                case 0:
                                    MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_WAKEEND_INITIAL");
                                    break;
                                case 1:
                                    MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_WAKEEND_SWITCH_PNL");
                                    break;
                                case 2:
                                    MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_WAKEEND_SWITCH_XWINDOW");
                                    break;
                                default:
                                    MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_WAKEEND");
                                    break;
                            }
                            break;
                        case 11:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "USB_READY");
                            break;
                        case 12:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "USB_BUSY");
                            break;
                        case 20:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "ACQ_PREVIEW");
                            break;
                        case 21:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "ACQ_FAILED");
                            break;
                        case 41:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS", "READING_PROGRESS");
                            break;
                        case 13:
                            Loggers.LogForHardwareProxy.debug(string.Format("PNL_ACTUAL_MODE: {0}", msg.LParam.ToInt32()), NAME);
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_PNL_ACTUAL_MODE", msg.LParam.ToInt32());
                            break;
                        case 14:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_OFSBEGIN");
                            break;
                        case 15:
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_OFSEND");
                            break;
                        case 23:
                            // Subcodes 23 and 105 send the string at LParam. Subcodes 13 and 1
                            // send it as an integer instead.
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_PNL_RECOVER_LASTIMAGE", text);
                            break;
                        case 105:
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            Loggers.LogForHardwareProxy.debug(string.Format("PNL_GHOST_CAL_END: {0}", text), NAME);
                            MyFacade.getInstance().SendNotification("NT_PANEL_STATUS_GHOST_CAL_END", text);
                            break;
                    }
                    break;

                case MSG_PANEL_ERROR:
                    // The flag is cleared before the subcode is examined. Only subcode 0 sets it
                    // back to true, so every other subcode, including ones not handled below,
                    // leaves it false.
                    WorkFlow.Instance.PanelErrorRecovered = false;
                    // Read once for all error subcodes, because each handled case passes the same
                    // text along.
                    text = Marshal.PtrToStringAuto(msg.LParam);
                    switch (msg.WParam.ToInt32())
                    {
                        case 0:
                            WorkFlow.Instance.PanelErrorRecovered = true;
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_SUCCESS", text);
                            break;
                        case 1:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_INIT", text);
                            break;
                        case 2:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_COMMUNICATION", text);
                            break;
                        case 3:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_ACQ_NOT_END", text);
                            break;
                        case 15:
                            SendNotification("NT_PNL_ERROR_DUAL_ACQ_ZERO_IMAGE", text);
                            break;
                        case 4:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_BATTERY", text);
                            break;
                        case 5:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_WIFI", text);
                            break;
                        case 6:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_TEMPERATURE", text);
                            break;
                        case 7:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_SELECT_PANEL", text);
                            break;
                        case 8:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_SLEEPMODE", text);
                            break;
                        case 9:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_POWEROFF", text);
                            break;
                        case 10:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_OTHERS", text);
                            break;
                        case 11:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_RECOVER_FAILED", text);
                            break;
                        case 12:
                            SendNotification("NT_PANEL_ERROR_PNL_ERROR_RECOVER_SUCCESS", text);
                            break;
                    }
                    break;

                case MSG_GEN_PARAM:
                    // Generator parameter subcodes. Value-carrying ones read either a float
                    // through ReadFloat or an integer straight from LParam. Subcodes such as 6,
                    // 10, 15, 22, 39, 70 and 71 send no payload at all.
                    switch (msg.WParam.ToInt32())
                    {
                        case 64:
                            // The float read is kept in the shared fValue, which means later
                            // MSG_HW_STATUS notifications carry it.
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_KV", fValue);
                            break;
                        case 1:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_MA", fValue);
                            break;
                        case 2:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_MS", fValue);
                            break;
                        case 3:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_MAS", fValue);
                            break;
                        case 6:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_EC");
                            break;
                        case 7:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_ST", msg.LParam.ToInt32());
                            break;
                        case 8:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_RE", msg.LParam.ToInt32());
                            break;
                        case 9:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_WS", msg.LParam.ToInt32());
                            break;
                        case 10:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_BU");
                            break;
                        case 11:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_FO", msg.LParam.ToInt32());
                            break;
                        case 12:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_ET", msg.LParam.ToInt32());
                            break;
                        case 15:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_XR");
                            break;
                        case 16:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_FI", msg.LParam.ToInt32());
                            break;
                        case 17:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_FS", msg.LParam.ToInt32());
                            break;
                        case 65:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_FN", fValue);
                            break;
                        case 19:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_AP", fValue);
                            break;
                        case 20:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_AT", fValue);
                            break;
                        case 21:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_HE", msg.LParam.ToInt32());
                            break;
                        case 22:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_TB");
                            break;
                        case 23:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_MC", fValue);
                            break;
                        case 33:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_KW", fValue);
                            break;
                        case 39:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_DZERO");
                            break;
                        case 66:
                            // DAP is the only generator float that is logged, and the log line is
                            // written before the pointer is read.
                            Loggers.LogForHardwareProxy.debug("GEN_PARAM_DAP", NAME);
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_DAP", fValue);
                            break;
                        case 40:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_DT", msg.LParam.ToInt32());
                            break;
                        case 41:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_DSTATUS", msg.LParam.ToInt32());
                            break;
                        case 44:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_AK", fValue);
                            break;
                        case 45:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_AM", fValue);
                            break;
                        case 48:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_AC", msg.LParam.ToInt32());
                            break;
                        case 70:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_GEN_STATUS_NT");
                            break;
                        case 71:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_POST");
                            break;
                        case 67:
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_GENHEAT", msg.LParam.ToInt32());
                            break;
                        case 68:
                            fValue = ReadFloat(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_PARAM_AECDOSE", fValue);
                            break;
                        case 72:
                            MyFacade.getInstance().SendNotification("NT_GEN_BATTERY_STATUS", msg.LParam.ToInt32());
                            break;
                        case 73:
                            MyFacade.getInstance().SendNotification("NT_GEN_TUBEHU_STATUS", msg.LParam.ToInt32());
                            break;
                        case 74:
                            MyFacade.getInstance().SendNotification("NT_GEN_GENHU_STATUS", msg.LParam.ToInt32());
                            break;
                        case 80:
                            MyFacade.getInstance().SendNotification("NT_GEN_PATIENT_SIZE", msg.LParam.ToInt32());
                            break;
                    }
                    break;

                case MSG_GEN_WARN:
                    // Warning on and warning off each log a fixed tag, then send the string at
                    // LParam.
                    switch (msg.WParam.ToInt32())
                    {
                        case 0:
                            Loggers.LogForHardwareProxy.debug("GEN_WARNING", NAME);
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_WARN_WRNING", text);
                            break;
                        case 1:
                            Loggers.LogForHardwareProxy.debug("GEN_OFFWARNING", NAME);
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_GEN_WARN_OFFWARNING", text);
                            break;
                    }
                    break;

                case MSG_SYN_GRID:
                    // Grid, SID and filter messages carry their value in WParam, not LParam, and
                    // they have no subcode switch.
                    MyFacade.getInstance().SendNotification("NT_SYN_GRID", msg.WParam.ToInt32());
                    break;

                case MSG_SYN_SID:
                    MyFacade.getInstance().SendNotification("NT_SYN_SID", msg.WParam.ToInt32());
                    break;

                case MSG_SYN_FILTER:
                    MyFacade.getInstance().SendNotification("NT_SYN_FILTER", msg.WParam.ToInt32());
                    break;

                case MSG_SYN_PARAM:
                    // Synchronisation parameter subcodes: collimator or shutter size, ROI pointer
                    // and collimator zero.
                    switch (msg.WParam.ToInt32())
                    {
                        case 1:
                            {
                                Loggers.LogForHardwareProxy.info("COLLIMATOR_PARAM", NAME);
                                // The text is a comma list. The first two fields are decimal
                                // numbers and the third is a selector.
                                text = Marshal.PtrToStringAuto(msg.LParam);
                                // Each size is cut at its last '.' and parsed as an int, so
                                // "300.0,250.5,0" gives HEIGHT 300, WIDTH 250 and a collimator
                                // notification. A field without '.' makes Substring receive -1 and
                                // throw. Fewer than three fields throws on indexing. This branch
                                // has no try block.
                                string[] values = text.Split(new char[] { ',' });
                                Belrorel.Library.DataModel.BELROREL_COLLIMATOR collimator = new Belrorel.Library.DataModel.BELROREL_COLLIMATOR
                                {
                                    HEIGHT = int.Parse(values[0].Substring(0, values[0].LastIndexOf('.'))),
                                    WIDTH = int.Parse(values[1].Substring(0, values[1].LastIndexOf('.')))
                                };
                                // The third field must be exactly "0" to send the collimator
                                // notification. Any other text, for example "1" or " 0", sends the
                                // shutter notification.
                                if (values[2] == "0")
                                {
                                    MyFacade.getInstance().SendNotification("NT_SYN_COLLIMATOR_PARAM", collimator);
                                }
                                else
                                {
                                    MyFacade.getInstance().SendNotification("NT_SYN_SHUTTER_PARAM", collimator);
                                }
                                break;
                            }
                        case 2:
                            {
                                Loggers.LogForHardwareProxy.info("ROI_PARAM", NAME);
                                // The ROI pointer itself is wrapped and sent unread. Whoever
                                // receives it has to interpret the memory while it is still valid.
                                Belrorel.Library.DataModel.BELROREL_ROI_PARAM roi = new Belrorel.Library.DataModel.BELROREL_ROI_PARAM { ROIParam = msg.LParam };
                                MyFacade.getInstance().SendNotification("NT_SYN_ROI_PARAM", roi);
                                break;
                            }
                        case 3:
                            {
                                Loggers.LogForHardwareProxy.info("MSG_SYN_COLLIMATOR_ZERO", NAME);
                                // The zero position goes into WorkFlow.Instance and no
                                // notification is sent, so consumers have to read it from there.
                                HARDWAREMESSAGE.BELROREL_COLLIMATOR_ZERO zero = (HARDWAREMESSAGE.BELROREL_COLLIMATOR_ZERO)Marshal.PtrToStructure(msg.LParam, typeof(HARDWAREMESSAGE.BELROREL_COLLIMATOR_ZERO));
                                WorkFlow.Instance.Collimator_Zero = zero;
                                WorkFlow.Instance.Collimator_Zero = new HARDWAREMESSAGE.BELROREL_COLLIMATOR_ZERO { fWidth = zero.fWidth, fHeight = zero.fHeight };
                                break;
                            }
                    }
                    break;

                case MSG_CODE_ENTER:
                    // Code entry and code error each pass the string at LParam under their own
                    // notification name, with no subcode.
                    text = Marshal.PtrToStringAuto(msg.LParam);
                    MyFacade.getInstance().SendNotification("NT_CODE_ENTER", text);
                    break;

                case MSG_CODE_ERROR:
                    text = Marshal.PtrToStringAuto(msg.LParam);
                    MyFacade.getInstance().SendNotification("NT_CODE_ERROR", text);
                    break;

                case MSG_OTC_PARAM:
                    // Only subcodes 101 to 103 are handled. A reject passes an integer, and a
                    // selected view passes a string.
                    switch (msg.WParam.ToInt32())
                    {
                        case 101:
                            MyFacade.getInstance().SendNotification("NT_OTC_PARAM_ACCEPT");
                            break;
                        case 102:
                            MyFacade.getInstance().SendNotification("NT_OTC_PARAM_REJECT", msg.LParam.ToInt32());
                            break;
                        case 103:
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            MyFacade.getInstance().SendNotification("NT_OTC_PARAM_SELECTEDVIEW", text);
                            break;
                    }
                    break;

                case MSG_STITCH_PARAM:
                    // Stitching subcodes. Each one logs at debug level, then forwards either
                    // nothing or the integer at LParam.
                    switch (msg.WParam.ToInt32())
                    {
                        case 9:
                            Loggers.LogForHardwareProxy.debug("STITCH_PARAM_START", NAME);
                            MyFacade.getInstance().SendNotification("NT_HW_STITCH_PARAM_START");
                            break;
                        case 13:
                            Loggers.LogForHardwareProxy.debug(string.Format("STITCH_PARAM_EXP_READY: {0}", msg.LParam.ToInt32()), NAME);
                            MyFacade.getInstance().SendNotification("NT_HW_STITCH_PARAM_EXP_READY", msg.LParam.ToInt32());
                            break;
                        case 24:
                            Loggers.LogForHardwareProxy.debug("STITCH_PARAM_TOTAL_IMAGE: " + msg.LParam.ToInt32(), NAME);
                            MyFacade.getInstance().SendNotification("NT_HW_STITCH_PARAM_TOTAL_IMAGE", msg.LParam.ToInt32());
                            break;
                        case 28:
                            Loggers.LogForHardwareProxy.debug("STITCH_PARAM_DIRECTION: " + msg.LParam.ToInt32(), NAME);
                            MyFacade.getInstance().SendNotification("NT_HW_STITCH_PARAM_DIRECTION", msg.LParam.ToInt32());
                            break;
                        case 17:
                            Loggers.LogForHardwareProxy.debug(string.Format("STITCH_PARAM_EXTRA_EXP_READY: {0}", msg.LParam.ToInt32()), NAME);
                            MyFacade.getInstance().SendNotification("NT_HW_STITCH_PARAM_EXTRA_EXP_READY", msg.LParam.ToInt32());
                            break;
                        case 29:
                            Loggers.LogForHardwareProxy.debug("STITCH_PARAM_HW_STATUS: " + msg.LParam.ToInt32(), NAME);
                            MyFacade.getInstance().SendNotification("NT_HW_STITCH_PARAM_HW_STATUS", msg.LParam.ToInt32());
                            break;
                        case 19:
                            Loggers.LogForHardwareProxy.debug("STITCH_PARAM_CANCEL", NAME);
                            MyFacade.getInstance().SendNotification("NT_HW_STITCH_PARAM_CANCEL");
                            break;
                        case 27:
                            Loggers.LogForHardwareProxy.debug("STITCH_PARAM_EXIT", NAME);
                            MyFacade.getInstance().SendNotification("NT_HW_STITCH_PARAM_EXIT ");
                            break;
                    }
                    break;

                case MSG_HW_STATUS:
                    // Ready and not-ready both attach fValue, which is the float left by whichever
                    // float branch ran last in any handler. Before any float branch has run, it
                    // holds 0.
                    switch (msg.WParam.ToInt32())
                    {
                        case 1:
                            MyFacade.getInstance().SendNotification("MSG_HW_STATUS_REAGY", fValue);
                            break;
                        case 0:
                            MyFacade.getInstance().SendNotification("MSG_HW_STATUS_UNREAGY", fValue);
                            break;
                    }
                    break;

                case MSG_DUAL_ENERGY:
                    // Dual-energy subcodes. 1 and 2 are notifications. 3 and 4 fill
                    // WorkFlow.Instance.DualEnergy_ParameterList and send nothing.
                    switch (msg.WParam.ToInt32())
                    {
                        case 1:
                            text = Marshal.PtrToStringAuto(msg.LParam);
                            MyFacade.getInstance().SendNotification("Receive_AbortDualEnergy", text);
                            break;
                        case 2:
                            MyFacade.getInstance().SendNotification("Receive_DualEnergy_SecondExpBegin");
                            break;
                        case 3:
                            {
                                Belrorel.Library.DataModel.BELROREL_GEN_DualEnergy_Parameter first = ReadDualEnergyParameter(msg.LParam, "BELROREL_DualEnergyParameter_First");
                                // The first-exposure message always replaces the list with a new
                                // one, so parameters from an earlier pair are dropped. After this
                                // step the list holds exactly one entry.
                                WorkFlow.Instance.DualEnergy_ParameterList = new List<Belrorel.Library.DataModel.BELROREL_GEN_DualEnergy_Parameter>();
                                WorkFlow.Instance.DualEnergy_ParameterList.Add(first);
                                break;
                            }
                        case 4:
                            {
                                Belrorel.Library.DataModel.BELROREL_GEN_DualEnergy_Parameter second = ReadDualEnergyParameter(msg.LParam, "BELROREL_DualEnergyParameter_Second");
                                // The second-exposure entry is appended only if a list exists. If
                                // it arrives before any first-exposure message, it is discarded.
                                // Two second messages after one first leave three entries.
                                if (WorkFlow.Instance.DualEnergy_ParameterList != null)
                                {
                                    WorkFlow.Instance.DualEnergy_ParameterList.Add(second);
                                }
                                break;
                            }
                    }
                    break;
            }
        }

        /// <summary>
        /// Static, because it uses only the facade and the logger. It handles only MSG_HW_SEQUENCE.
        /// Most subcodes send one shared NT_HW_SEQUENCE notification with a step word, while
        /// communication status, sequence end and shutdown get their own names.
        /// </summary>
        private static void pHW_Event_ExpSeqEvent(ValueType message)
        {
            Message msg = (Message)message;
            // The check returns early for any other identifier, so this handler is safe to attach
            // to an event that also carries unrelated messages.
            if (msg.Msg != MSG_HW_SEQUENCE)
            {
                return;
            }
            switch (msg.WParam.ToInt32())
            {
                case 0:
                    // Communication status and sequence end both pass the integer at LParam. Every
                    // other step passes a fixed string.
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE_COMMSTATUS", msg.LParam.ToInt32());
                    break;
                case 1:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "HWREADY");
                    break;
                case 2:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "SEQUENCEBEGIN");
                    break;
                case 3:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "GENREADY");
                    break;
                case 4:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "XRAYWINDOWON");
                    break;
                case 5:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "XRAYON");
                    break;
                case 6:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "XRAYOFF");
                    break;
                case 11:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "XRAYOFF_DIRECT");
                    break;
                case 7:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "XRAYWINDOWOFF");
                    break;
                case 8:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "READIMG");
                    break;
                case 9:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE_SEQUENCEEND", msg.LParam.ToInt32());
                    break;
                case 10:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "HWPREPARE");
                    break;
                case 12:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "PREHANDSWITCHPRESS");
                    break;
                case 13:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "PREHANDSWITCHRELEASE");
                    break;
                case 15:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "HANDSWITCHPRESS");
                    break;
                case 16:
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE", "HANDSWITCHRELEASE");
                    break;
                case 14:
                    // Shutdown is the only step that is logged. It also passes a string payload
                    // under its own notification name.
                    Loggers.LogForHardwareProxy.debug("SHUTDOWN", NAME);
                    MyFacade.getInstance().SendNotification("NT_HW_SEQUENCE_SHUTDOWN", "SHUTDOWN");
                    break;
            }
        }

        /// <summary>
        /// Static handler for post-exposure dose values. Each handled subcode reads a float at
        /// LParam into the shared fValue and sends it. Other subcodes and other identifiers are
        /// ignored.
        /// </summary>
        private static void pHW_Event_ExpPostParam(ValueType message)
        {
            Message msg = (Message)message;
            if (msg.Msg != MSG_POST_DOSE_PARAM)
            {
                return;
            }
            switch (msg.WParam.ToInt32())
            {
                case 4:
                    // Subcodes do not follow the notification order. 4 is DAP and 0 is kVp, then
                    // 1, 3 and 2 are mA, mAs and ms.
                    fValue = ReadFloat(msg.LParam);
                    MyFacade.getInstance().SendNotification("NT_POST_DOSE_PARAM_GEN_PD_DAP", fValue);
                    break;
                case 0:
                    fValue = ReadFloat(msg.LParam);
                    MyFacade.getInstance().SendNotification("NT_POST_DOSE_PARAM_GEN_PD_KVP", fValue);
                    break;
                case 1:
                    fValue = ReadFloat(msg.LParam);
                    MyFacade.getInstance().SendNotification("NT_POST_DOSE_PARAM_GEN_PD_MA", fValue);
                    break;
                case 3:
                    fValue = ReadFloat(msg.LParam);
                    MyFacade.getInstance().SendNotification("NT_POST_DOSE_PARAM_GEN_PD_MAS", fValue);
                    break;
                case 2:
                    fValue = ReadFloat(msg.LParam);
                    MyFacade.getInstance().SendNotification("NT_POST_DOSE_PARAM_GEN_PD_MS", fValue);
                    break;
            }
        }
        #endregion

        #region 校准
        /// <summary>
        /// Calibration methods from here on return the interface's bool unchanged. Progress reaches
        /// the application through the MSG_UI_CALIBRATION_MODE notifications handled above, not
        /// through these return values.
        /// </summary>
        public bool HW_RejectCalExposure()
        {
            return pHW.HW_RejectCalExposure();
        }

        public bool HW_AbortCalibration()
        {
            return pHW.HW_AbortCalibration();
        }

        public bool HW_BeginCalibration(string Calibrationmode)
        {
            return pHW.HW_BeginCalibration(Calibrationmode);
        }

        /// <summary>
        /// The caller supplies the StringBuilder, which the interface fills. Its capacity is
        /// whatever the caller set, because this method does not size it.
        /// </summary>
        public bool HW_LoadCalibrationModes(StringBuilder Calibrationmodes)
        {
            return pHW.HW_LoadCalibrationModes(Calibrationmodes);
        }

        /// <summary>
        /// Like HW_LoadCalibrationModes, this fills a caller-owned StringBuilder with the text for
        /// the current step.
        /// </summary>
        public bool HW_GetCalibrationStep(StringBuilder strDisplay)
        {
            return pHW.HW_GetCalibrationStep(strDisplay);
        }
        #endregion

        #region 硬件命令
        /// <summary>
        /// Command wrappers from here on pass their arguments straight to the interface and return
        /// its success flag. Changes that happen in the hardware come back as events through the
        /// handlers above.
        /// </summary>
        public bool HW_BeginAcquireImage()
        {
            return pHW.HW_BeginAcquireImage();
        }

        public bool HW_BeginWorkMode()
        {
            return pHW.HW_BeginWorkMode();
        }

        public bool HW_ClearDAP()
        {
            return pHW.HW_ClearDAP();
        }

        public bool HW_CompleteCalibration()
        {
            return pHW.HW_CompleteCalibration();
        }

        public bool HW_ConfirmCalExposure()
        {
            return pHW.HW_ConfirmCalExposure();
        }

        /// <summary>
        /// The INC and DEC methods take no value. The size of each step is decided by the
        /// interface, and the new value arrives as a generator parameter notification.
        /// </summary>
        public bool HW_DECKV()
        {
            return pHW.HW_DECKV();
        }

        public bool HW_DECKVL()
        {
            return pHW.HW_DECKVL();
        }

        public bool HW_DECMA()
        {
            return pHW.HW_DECMA();
        }

        public bool HW_DECMAS()
        {
            return pHW.HW_DECMAS();
        }

        public bool HW_DECMS()
        {
            return pHW.HW_DECMS();
        }

        public bool HW_EchoGen()
        {
            return pHW.HW_EchoGen();
        }

        public bool HW_EndWorkMode()
        {
            return pHW.HW_EndWorkMode();
        }

        public bool HW_EnterCalibration()
        {
            return pHW.HW_EnterCalibration();
        }

        public bool HW_EnterConventional()
        {
            return pHW.HW_EnterConventional();
        }

        public bool HW_ExitCalibration()
        {
            return pHW.HW_ExitCalibration();
        }

        /// <summary>
        /// The film speed integer is passed as is. The AEC density and field setters that follow
        /// take separate arguments.
        /// </summary>
        public bool HW_SetAECFilmSpeed(int filmSpeed)
        {
            return pHW.HW_SetAECFilmSpeed(filmSpeed);
        }

        public bool HW_ExitConventional()
        {
            return pHW.HW_ExitConventional();
        }

        public bool HW_ExpDisable()
        {
            return pHW.HW_ExpDisable();
        }

        public bool HW_ExpEnable()
        {
            return pHW.HW_ExpEnable();
        }

        /// <summary>
        /// The Get methods return only whether the request was issued. The value itself comes back
        /// later as a message, for example through NT_SYN_COLLIMATOR_PARAM or NT_GEN_PARAM_HE.
        /// </summary>
        public bool HW_GetCollimator()
        {
            return pHW.HW_GetCollimator();
        }

        public bool HW_GetFilter()
        {
            return pHW.HW_GetFilter();
        }

        public bool HW_GetHE()
        {
            return pHW.HW_GetHE();
        }

        public bool HW_GetPostDose()
        {
            return pHW.HW_GetPostDose();
        }

        public bool HW_GetST()
        {
            return pHW.HW_GetST();
        }

        public bool HW_GetStandPos()
        {
            return pHW.HW_GetStandPos();
        }

        public bool HW_INCKV()
        {
            return pHW.HW_INCKV();
        }

        public bool HW_INCKVL()
        {
            return pHW.HW_INCKVL();
        }

        public bool HW_INCMA()
        {
            return pHW.HW_INCMA();
        }

        public bool HW_INCMAS()
        {
            return pHW.HW_INCMAS();
        }

        public bool HW_INCMS()
        {
            return pHW.HW_INCMS();
        }

        public bool HW_INCAECDensity()
        {
            return pHW.HW_INCAECDensity();
        }

        public bool HW_DECAECDensity()
        {
            return pHW.HW_DECAECDensity();
        }

        /// <summary>
        /// The overload without arguments passes 0 to the interface. Calling it is the same as
        /// calling HW_RecoverLastImage(0).
        /// </summary>
        public bool HW_RecoverLastImage()
        {
            return pHW.HW_RecoverLastImage(0);
        }

        public bool HW_RecoverLastImage(int value)
        {
            return pHW.HW_RecoverLastImage(value);
        }

        /// <summary>
        /// nType is passed through unchecked. Its accepted range is defined by the interface.
        /// </summary>
        public bool HW_ReSet(int nType)
        {
            return pHW.HW_ReSet(nType);
        }

        public bool HW_ReSetGen(int nType)
        {
            return pHW.HW_ReSetGen(nType);
        }

        public bool HW_ReSetPanel()
        {
            return pHW.HW_ReSetPanel();
        }

        /// <summary>
        /// Recovery outcomes arrive later as panel error subcodes 11 and 12, which also clear
        /// PanelErrorRecovered in the error branch.
        /// </summary>
        public bool HW_RecoverFromError(int nType)
        {
            return pHW.HW_RecoverFromError(nType);
        }

        public bool HW_SetAECDensity(float nAECDensity)
        {
            return pHW.HW_SetAECDensity(nAECDensity);
        }

        public bool HW_SetAECField(int nAECFieldSel)
        {
            return pHW.HW_SetAECField(nAECFieldSel);
        }

        /// <summary>
        /// Sets a full exposure parameter set in one call. The argument order follows the
        /// interface's own parameter list, so workstation, focus and technique come before the AEC
        /// and technique values.
        /// </summary>
        public bool HW_SetAPR(int nWS, int nFO, int nET, int nAECFieldSel, int nAECFilmSel, float nAECDensity, float nKV, float fMA, float fMS, float fMAS)
        {
            return pHW.HW_SetAPR(nWS, nFO, nET, nAECFieldSel, nAECFilmSel, nAECDensity, nKV, fMA, fMS, fMAS);
        }

        /// <summary>
        /// Forwards to the interface's workstation select method under this class's own name.
        /// Progress is reported through MSG_HW_NOTIFY subcodes 131 to 133.
        /// </summary>
        public bool HW_SelectWS(int nWS)
        {
            return pHW.HW_SeleteWS(nWS);
        }

        public bool HW_SetBuckyRotate(int nRotate)
        {
            return pHW.HW_SetBuckyRotate(nRotate);
        }

        public bool HW_SetFilter(int nFilter)
        {
            return pHW.HW_SetFilter(nFilter);
        }

        /// <summary>
        /// The int is cast to uint in an unchecked context. A negative argument therefore wraps, so
        /// -1 reaches the interface as 4294967295.
        /// </summary>
        public bool HW_SetFilterType(int nFilterType)
        {
            return pHW.HW_SetFilterType((uint)nFilterType);
        }

        public bool HW_SetFocusSel(int nFO)
        {
            return pHW.HW_SetFocusSel(nFO);
        }

        public bool HW_SetGenWorkStation(int nWS)
        {
            return pHW.HW_SetGenWorkStation(nWS);
        }

        /// <summary>
        /// Grid on, grid speed and expected time are passed as is. Grid changes reported back by
        /// the hardware arrive as NT_SYN_GRID.
        /// </summary>
        public bool HW_SetGrid(int nGridOn, int nGridSpeed, float fExpectTime)
        {
            return pHW.HW_SetGrid(nGridOn, nGridSpeed, fExpectTime);
        }

        public bool HW_SetKV(float nKV)
        {
            return pHW.HW_SetKV(nKV);
        }

        public bool HW_SetMA(float fMA)
        {
            return pHW.HW_SetMA(fMA);
        }

        public bool HW_SetMAS(float fMAS)
        {
            return pHW.HW_SetMAS(fMAS);
        }

        public bool HW_SetMS(float fMS)
        {
            return pHW.HW_SetMS(fMS);
        }

        public bool HW_SetSID(int nSID)
        {
            return pHW.HW_SetSID(nSID);
        }

        /// <summary>
        /// Width and height are sent as floats. The reported collimator size comes back truncated
        /// to integers through the MSG_SYN_PARAM branch.
        /// </summary>
        public bool HW_SetCollimator(float fWidth, float fHeight)
        {
            return pHW.HW_SetCollimator(fWidth, fHeight);
        }

        public bool HW_SetStandPos(int nPos)
        {
            return pHW.HW_SetStandPos(nPos);
        }

        public bool HW_SetTechMode(int nET)
        {
            return pHW.HW_SetTechMode(nET);
        }

        public bool HW_SetXWindowMode(int nMode)
        {
            return pHW.HW_SetXWindowMode(nMode);
        }

        public bool HW_VETDisplay(int nindex)
        {
            return pHW.HW_VETDisplay(nindex);
        }
        #endregion

        #region 拼接
        /// <summary>
        /// Sets up stitching geometry before HW_StartStitching. Stitching progress and totals come
        /// back through the MSG_STITCH_PARAM notifications.
        /// </summary>
        public bool HW_SetupStitching(int nStitchingHeight, int nLength, int nOverlap, int nSID, int nPID, int nDirection, int nOverlapType)
        {
            return pHW.HW_SetupStitching(nStitchingHeight, nLength, nOverlap, nSID, nPID, nDirection, nOverlapType);
        }

        public bool HW_StartStitching()
        {
            return pHW.HW_StartStitching();
        }

        public bool HW_AcceptStitchingImage()
        {
            return pHW.HW_AcceptStitchingImage();
        }

        public bool HW_RejectStitchingImage()
        {
            return pHW.HW_RejectStitchingImage();
        }

        public bool HW_CancelStitching()
        {
            return pHW.HW_CancelStitching();
        }

        public bool HW_CompleteStitching()
        {
            return pHW.HW_CompleteStitching();
        }

        public bool HW_NewExtraView()
        {
            return pHW.HW_NewExtraView();
        }

        public bool HW_SetStitchMode(bool bStitching)
        {
            return pHW.HW_SetStitchMode(bStitching);
        }
        #endregion

        #region 检查信息和双能
        /// <summary>
        /// Exam and dual-energy methods follow. Most of them forward to the interface like the
        /// other commands, while some convert data-model objects first.
        /// </summary>
        public bool HW_SelectPP(int nPosCode)
        {
            return pHW.HW_SelectPP(nPosCode);
        }

        /// <summary>
        /// Both exposures of a dual-energy pair are set in one call: kV, mA and ms for the first,
        /// then for the second. The parameters actually used come back through dual-energy subcodes
        /// 3 and 4.
        /// </summary>
        public bool HW_SetDualEnergyCommand(int nWS, int nFO, int nET, int nAECFieldSel, float nAECDensity, float nKV1, float fMA1, float fMS1, float nKV2, float fMA2, float fMS2)
        {
            return pHW.HW_SetDualEnergyCommand(nWS, nFO, nET, nAECFieldSel, nAECDensity, nKV1, fMA1, fMS1, nKV2, fMA2, fMS2);
        }

        public bool HW_SetDualEnergyMode(bool bDualEnergy)
        {
            return pHW.HW_SetDualEnergyMode(bDualEnergy);
        }

        public bool HW_SetExposureMode(int nExposureMode)
        {
            return pHW.HW_SetExposureMode(nExposureMode);
        }

        /// <summary>
        /// The organ name is encoded with the system's default ANSI code page. The byte array is
        /// pinned only for the duration of the native call, so the pointer must not be kept after
        /// it returns. A terminating zero byte is appended, so an empty name gives an array holding
        /// only that zero. A null name makes GetBytes throw before any native call.
        /// </summary>
        public unsafe bool HW_SetViewInfo(int nCount, int nOrganIndex, string organName)
        {
            // Default is the system's ANSI code page, so characters missing from that page are
            // replaced during encoding.
            byte[] bytes = Encoding.Default.GetBytes(organName);
            // Growing the array by one leaves a zero byte at the end, which terminates the string
            // for the native side.
            Array.Resize(ref bytes, bytes.Length + 1);
            fixed (byte* pName = bytes)
            {
                return pHW.HW_SetViewInfo(nCount, nOrganIndex, (sbyte*)pName);
            }
        }

        /// <summary>
        /// Forwards to the interface's SelectOrgID under an HW_ name, passing both integers
        /// unchanged.
        /// </summary>
        public bool HW_SelectOrganID(int nCode, int nParam)
        {
            return pHW.SelectOrgID(nCode, nParam);
        }

        public bool HW_SetPatientInfo(Belrorel.Library.DataModel.BELROREL_PATIENT patient)
        {
            // A null patient returns false without calling the interface.
            if (patient == null)
            {
                return false;
            }
            // Copies the string fields one to one into the interface's patient type. Only the date
            // of birth is converted.
            BELROREL_PATIENT_CLR patientClr = new BELROREL_PATIENT_CLR
            {
                strPatientName = patient.strPatientName,
                strPatientID = patient.strPatientID,
                strAge = patient.strAge,
                strSex = patient.strSex,
                strAccessionNumber = patient.strAccessionNumber,
                strPatientSize = patient.strPatientSize,
                strStudyID = patient.strStudyID,
                PatientDOB = patient.dtDob.ToString("yyyyMMdd"),
                strStudyDescription = patient.strStudyDescription
            };
            return pHW.HW_SetPatientInfo(patientClr);
        }

        public bool HW_SetViewInfo(List<Belrorel.Library.DataModel.XmlEntity.Protocol.BELROREL_PROCEDURE_VIEW> procedureViewList)
        {
            // A null or empty list returns false, and no call reaches the interface.
            if (procedureViewList == null || procedureViewList.Count == 0)
            {
                return false;
            }
            // Maps each view in list order to the interface's view type, copying ten string
            // fields. The materialised list is what gets passed, not the lazy query.
            List<BELROREL_PROCEDURE_VIEW_CLR> views = procedureViewList.Select(pv => new BELROREL_PROCEDURE_VIEW_CLR
            {
                strSopInstanceUID = pv.strSOPInstanceUID,
                strBodyPart = pv.strBodyPart,
                strOrientation = pv.strOrientation,
                strViewDescription = pv.strViewDescription,
                strViewID = pv.strViewID,
                strViewIconName = pv.strViewIconName,
                strViewGridType = pv.strViewGridType,
                strViewSeriesInstanceUID = pv.strViewSeriesInstanceUID,
                strViewStatus = pv.strViewStatus,
                strViewAPRStatus = pv.strViewAPRStatus
            }).ToList();
            return pHW.HW_SetViewInfo(views);
        }

        public bool HW_SetSelectViewID(string sopInstanceUid)
        {
            return pHW.HW_SetSelectViewID(sopInstanceUid);
        }

        public bool HW_SetIconImage(string iconFileName)
        {
            return pHW.HW_SetIconImage(iconFileName);
        }

        /// <summary>
        /// Both status enums are cast to their integer values, which is what the interface call
        /// takes.
        /// </summary>
        public bool HW_SetDROCStatus(HARDWAREMESSAGE.SIEMENS_DROCSTATUSINFO nDRStatus, HARDWAREMESSAGE.SIEMENS_DROCSTATUSINFO nRFStatus)
        {
            return pHW.HW_SetDROCStatus((int)nDRStatus, (int)nRFStatus);
        }
        #endregion

        #region 其他
        /// <summary>
        /// Remaining commands forward without conversion and return the interface's result.
        /// </summary>
        public bool HW_TurnOnCollimatorLight()
        {
            return pHW.HW_TurnOnCollimatorLight();
        }

        public bool HW_INCPowerPercentage()
        {
            return pHW.HW_INCPowerPercentage();
        }

        public bool HW_DECPowerPercentage()
        {
            return pHW.HW_DECPowerPercentage();
        }

        public bool HW_INCAECDose()
        {
            return pHW.HW_INCAECDose();
        }

        public bool HW_DECAECDose()
        {
            return pHW.HW_DECAECDose();
        }

        public bool HW_GetLastAcquisitionData()
        {
            return pHW.HW_GetLastAcquisitionData();
        }

        /// <summary>
        /// The integer is passed as is. Its meaning is defined by the interface.
        /// </summary>
        public bool HW_SetExpoState(int param)
        {
            return pHW.HW_SetExpoState(param);
        }

        public bool HW_RepeatStitching()
        {
            return pHW.HW_RepeatStitching();
        }

        /// <summary>
        /// Returns nothing. mode goes unchanged to the interface's HW_DROCExit, and any result of
        /// that call is not returned to the caller.
        /// </summary>
        public void HW_CloseUMC(int mode)
        {
            pHW.HW_DROCExit(mode);
        }
        #endregion
    }
}
