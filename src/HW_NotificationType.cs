/*
 * Holds the string keys that tag notifications, grouped into regions: viewer errors, panel
 * information and status, calibration mode, panel errors, generator parameters, synchronization,
 * sequence, post-dose values, code entry, detector shots, stitch mode and the hardware status
 * check. Every member is a public const string, so the compiler copies each value into any code
 * that references it. A changed value therefore only takes effect in code rebuilt against this
 * class. Most values repeat their identifier exactly, so the identifier read in code is also the
 * key a receiver sees at runtime. The class holds no state and no methods.
 */
using Belrorel.Library.CommonLib.Framework.MessageExchange;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// 通知类型
    /// 统一为 [NT+频道分组]
    /// </summary>
    public class HW_NotificationType
    {
        #region Error Viewer

        /// <summary>
        /// 系统状态提示
        /// </summary>
        public const string NT_HW_NOTIFY_BELROREL_WARNING = "NT_HW_NOTIFY_BELROREL_WARNING";

        /// <summary>
        /// 系统状态提示
        /// </summary>
        public const string NT_HW_NOTIFY_BELROREL_ERROR = "NT_HW_NOTIFY_BELROREL_ERROR";

        /// <summary>
        /// Belrorel 硬件错误
        /// </summary>
        public const string NT_HW_NOTIFY_BELROREL_DEVICE_RESET = "NT_HW_NOTIFY_BELROREL_DEVICE_RESET";

        #endregion

        #region Patient Process View

        /// <summary>
        /// Ecom相关信息
        /// </summary>
        public const string NT_HW_NOTIFY_BELROREL_DEVICE_INFOR = "NT_HW_NOTIFY_BELROREL_DEVICE_INFOR";

        #endregion

        #region DR Acquisition View

        /// <summary>
        /// Ecom相关信息
        /// </summary>
        public const string NT_HW_NOTIFY_BELROREL_WARNINGERROR = "NT_HW_NOTIFY_BELROREL_WARNINGERROR";

        /// <summary>
        /// Ecom相关信息
        /// </summary>
        public const string NT_HW_NOTIFY_BELROREL_DEVICE_INFOR_DISEXP = "NT_HW_NOTIFY_BELROREL_DEVICE_INFOR_DISEXP";

        /// <summary>
        /// Ecom相关信息
        /// </summary>
        public const string NT_HW_NOTIFY_BELROREL_DEVICE_INFOR_ENEXP = "NT_HW_NOTIFY_BELROREL_DEVICE_INFOR_ENEXP";

        #endregion

        #region Selete Workstation

        /// <summary>
        /// 开始选择工作站
        /// </summary>
        public const string NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_BEGIN = "NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_BEGIN";

        /// <summary>
        /// 选择工作站中
        /// </summary>
        public const string NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_ING = "NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_ING";

        /// <summary>
        /// 工作站选择完成
        /// </summary>
        public const string NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_END = "NT_HW_NOTIFY_BELROREL_DEVICE_SELECT_WS_END";

        #endregion

        #region Panel

        /// <summary>
        /// 加载面板相关信息
        /// </summary>
        public const string NT_PANEL_INFO_PANEL_INFO_LEVEL = "NT_PANEL_INFO_PANEL_INFO_LEVEL";

        /// <summary>
        /// Preview Image 图层级别 (预览图像获取完毕使用)
        /// </summary>
        public const string NT_PANEL_INFO_PANEL_PREVIEW_DATA_LEVEL = "NT_PANEL_INFO_PANEL_PREVIEW_DATA_LEVEL";

        /// <summary>
        /// Data 图层级别信号 (DATA图像图像生成完毕)
        /// </summary>
        public const string NT_PANEL_INFO_PANEL_DATA_LEVEL = "NT_PANEL_INFO_PANEL_DATA_LEVEL";

        /// <summary>
        /// Calibration 图层级别 (获取Cablibration数据完毕)
        /// </summary>
        public const string NT_PANEL_INFO_CALIBRATION_DATA_LEVEL
            = "NT_PANEL_INFO_CALIBRATION_DATA_LEVEL";

        /// <summary>
        /// wifi level 信息
        /// </summary>
        public const string NT_PANEL_INFO_BELROREL_PANEL_INFO_WIFI_LEVEL
            = "NT_PANEL_INFO_BELROREL_PANEL_INFO_WIFI_LEVEL";
        /// <summary>
        /// Second WiFi level key. Its value is the unsuffixed key with _B added, so the two are
        /// separate strings that never compare equal and each needs its own handling.
        /// </summary>
        public const string NT_PANEL_INFO_BELROREL_PANEL_INFO_WIFI_LEVEL_B
            = "NT_PANEL_INFO_BELROREL_PANEL_INFO_WIFI_LEVEL_B";

        /// <summary>
        /// battery charging信息
        /// </summary>
        public const string NT_PANEL_INFO_BELROREL_PANEL_INFO_BATTERY_CHARGE
            = "NT_PANEL_INFO_BELROREL_PANEL_INFO_BATTERY_CHARGE";
        /// <summary>
        /// Battery charge pair built like the WiFi one above: the _B value differs from the
        /// unsuffixed key only by its ending, and the two must be treated as separate keys.
        /// </summary>
        public const string NT_PANEL_INFO_BELROREL_PANEL_INFO_BATTERY_CHARGE_B
            = "NT_PANEL_INFO_BELROREL_PANEL_INFO_BATTERY_CHARGE_B";

        /// <summary>
        /// X Window性能信息
        /// </summary>
        public const string NT_PANEL_INFO_BELROREL_PANEL_INFO_X_WINDOW
            = "NT_PANEL_INFO_BELROREL_PANEL_INFO_X_WINDOW";

        /// <summary>
        /// 底片检查相关信息
        /// </summary>
        public const string NT_PANEL_INFO_BELROREL_PANEL_FLAT_IMAGE_CHECK
            = "NT_PANEL_INFO_BELROREL_PANEL_FLAT_IMAGE_CHECK";

        /// <summary>
        /// temperature 信息
        /// </summary>
        public const string NT_PANEL_INFO_BELROREL_PANEL_INFO_TEMPERATURE
            = "NT_PANEL_INFO_BELROREL_PANEL_INFO_TEMPERATURE";
        /// <summary>
        /// Temperature counterpart carrying the _B suffix; it follows the same pairing rule as the
        /// WiFi and battery keys.
        /// </summary>
        public const string NT_PANEL_INFO_BELROREL_PANEL_INFO_TEMPERATURE_B
            = "NT_PANEL_INFO_BELROREL_PANEL_INFO_TEMPERATURE_B";

        /// <summary>
        /// Pnl 温度错误的显示
        /// </summary>
        public const string NT_PANEL_INFO_PNL_TEMPER_STATUS = "NT_PANEL_INFO_PNL_TEMPER_STATUS";
        /// <summary>
        /// The _B form of the panel temperature status key; like the other _B keys, it repeats its
        /// base value with the suffix added.
        /// </summary>
        public const string NT_PANEL_INFO_PNL_TEMPER_STATUS_B = "NT_PANEL_INFO_PNL_TEMPER_STATUS_B";
        /// <summary>
        /// This key and the next one name the two temperature value outcomes. Their
        /// NT_PANEL_TEMPER_VALUE prefix differs from the NT_PANEL_INFO keys around them, so they do
        /// not share a leading substring with the status keys.
        /// </summary>
        public const string NT_PANEL_TEMPER_VALUE_TEMPER_OK = "NT_PANEL_TEMPER_VALUE_TEMPER_OK"; //温度值正常
        /// <summary>
        /// Error outcome paired with the OK key above; the two values differ only in their final
        /// word.
        /// </summary>
        public const string NT_PANEL_TEMPER_VALUE_TEMPER_ERROR = "NT_PANEL_TEMPER_VALUE_TEMPER_ERROR"; //温度值错误

        /// <summary>
        /// Pnl battery 状态的显示
        /// </summary>
        public const string NT_PANEL_INFO_PNL_BATTERY_STATUS = "NT_PANEL_INFO_PNL_BATTERY_STATUS";
        /// <summary>
        /// The _B form of the battery status key. It is a different string from
        /// NT_PANEL_INFO_BELROREL_PANEL_INFO_BATTERY_CHARGE_B even though both concern the battery.
        /// </summary>
        public const string NT_PANEL_INFO_PNL_BATTERY_STATUS_B = "NT_PANEL_INFO_PNL_BATTERY_STATUS_B";

        /// <summary>
        /// Pnl wifi 状态的显示
        /// </summary>
        public const string NT_PANEL_INFO_PNL_WIFI_STATUS = "NT_PANEL_INFO_PNL_WIFI_STATUS";
        /// <summary>
        /// The _B form of the WiFi status key. Six keys in the Panel region follow this
        /// base-plus-_B pattern, each as a value distinct from its base.
        /// </summary>
        public const string NT_PANEL_INFO_PNL_WIFI_STATUS_B = "NT_PANEL_INFO_PNL_WIFI_STATUS_B";

        /// <summary>
        /// Panel information key with no summary. Its value matches its identifier, and only its
        /// NT_PANEL_INFO prefix ties it to the panel keys.
        /// </summary>
        public const string NT_PANEL_INFO_IMAGE_EXI = "NT_PANEL_INFO_IMAGE_EXI";


        /// <summary>
        /// Pnl 恢复上次拍摄的图像的通知
        /// </summary>
        public const string NT_PANEL_STATUS_PNL_RECOVER_LASTIMAGE
            = "NT_PANEL_STATUS_PNL_RECOVER_LASTIMAGE";

        #region 面板状态

        /// <summary>
        /// 面板通用状态
        /// </summary>
        public const string NT_PANEL_STATUS = "NT_PANEL_STATUS";

        /// <summary>
        /// pnl 已经唤醒
        /// </summary>
        public const string NT_PANEL_STATUS_READY = "NT_PANEL_STATUS_READY";

        /// <summary>
        /// 当前面板工作的模式
        /// </summary>
        public const string NT_PANEL_STATUS_PNL_ACTUAL_MODE = "NT_PANEL_STATUS_PNL_ACTUAL_MODE";

        /// <summary>
        /// 唤醒过程开始
        /// </summary>
        public const string NT_PANEL_STATUS_WAKEBEGIN = "NT_PANEL_STATUS_WAKEBEGIN";

        /// <summary>
        /// 唤醒过程结束
        /// </summary>
        public const string NT_PANEL_STATUS_WAKEEND = "NT_PANEL_STATUS_WAKEEND";

        /// <summary>
        /// 待机过程开始
        /// </summary>
        public const string NT_PANEL_STATUS_OFSBEGIN = "NT_PANEL_STATUS_OFSBEGIN";

        /// <summary>
        /// 待机过程结束
        /// </summary>
        public const string NT_PANEL_STATUS_OFSEND = "NT_PANEL_STATUS_OFSEND";

        /// <summary>
        /// 初始化时唤醒开始
        /// </summary>
        public const string NT_PANEL_STATUS_WAKEBEGIN_INITIAL = "NT_PANEL_STATUS_WAKEBEGIN_INITIAL";
        /// <summary>
        /// 初始化时唤醒完成
        /// </summary>
        public const string NT_PANEL_STATUS_WAKEEND_INITIAL = "NT_PANEL_STATUS_WAKEEND_INITIAL";

        /// <summary>
        /// 切换过程唤醒开始
        /// </summary>
        public const string NT_PANEL_STATUS_WAKEBEGIN_SWITCH_PNL
            = "NT_PANEL_STATUS_WAKEBEGIN_SWITCH_PNL";
        /// <summary>
        /// 切换过程唤醒完成
        /// </summary>
        public const string NT_PANEL_STATUS_WAKEEND_SWITCH_PNL = "NT_PANEL_STATUS_WAKEEND_SWITCH_PNL";

        /// <summary>
        /// 性能过程唤醒开始
        /// </summary>
        public const string NT_PANEL_STATUS_WAKEBEGIN_SWITCH_XWINDOW
            = "NT_PANEL_STATUS_WAKEBEGIN_SWITCH_XWINDOW";

        /// <summary>
        /// 性能过程唤醒完成
        /// </summary>
        public const string NT_PANEL_STATUS_WAKEEND_SWITCH_XWINDOW
            = "NT_PANEL_STATUS_WAKEEND_SWITCH_XWINDOW";

        /// <summary>
        /// Ghost Image 标定过程完成
        /// </summary>
        public const string NT_PANEL_STATUS_GHOST_CAL_END = "NT_PANEL_STATUS_GHOST_CAL_END";

        #endregion

        #region 校准模式相关通知

        /// <summary>
        /// The three calibration mode keys begin with NT_UI rather than NT_PANEL, although they sit
        /// inside the Panel region. Code grouping keys by prefix would not find them with the panel
        /// keys.
        /// </summary>
        public const string NT_UI_CALIBRATION_MODE_BELROREL_FCALEXP = "NT_UI_CALIBRATION_MODE_BELROREL_FCALEXP";
        /// <summary>
        /// The word ACCEPT appears both in this value and in the REJECTACCEPTED value below, so a
        /// search on that word alone would match two keys. Only a comparison of the full string
        /// tells them apart.
        /// </summary>
        public const string NT_UI_CALIBRATION_MODE_BELROREL_ACCEPT = "NT_UI_CALIBRATION_MODE_BELROREL_ACCEPT";
        public const string NT_UI_CALIBRATION_MODE_BELROREL_REJECTACCEPTED
            = "NT_UI_CALIBRATION_MODE_BELROREL_REJECTACCEPTED";

        #endregion

        #region 错误信息提示

        /// <summary>
        /// The panel error keys share the NT_PANEL_ERROR_PNL_ERROR prefix. This group also names a
        /// success value, so it is not made up of failures only.
        /// </summary>
        public const string NT_PANEL_ERROR_PNL_ERROR_SUCCESS = "NT_PANEL_ERROR_PNL_ERROR_SUCCESS";
        public const string NT_PANEL_ERROR_PNL_ERROR_INIT = "NT_PANEL_ERROR_PNL_ERROR_INIT";
        public const string NT_PANEL_ERROR_PNL_ERROR_COMMUNICATION
            = "NT_PANEL_ERROR_PNL_ERROR_COMMUNICATION";
        public const string NT_PANEL_ERROR_PNL_ERROR_ACQ_NOT_END
            = "NT_PANEL_ERROR_PNL_ERROR_ACQ_NOT_END";

        /// <summary>
        /// The battery, WiFi and temperature error keys cover the same topics as the panel status
        /// keys, but they are distinct strings under the error prefix.
        /// </summary>
        public const string NT_PANEL_ERROR_PNL_ERROR_BATTERY = "NT_PANEL_ERROR_PNL_ERROR_BATTERY";
        public const string NT_PANEL_ERROR_PNL_ERROR_WIFI = "NT_PANEL_ERROR_PNL_ERROR_WIFI";
        public const string NT_PANEL_ERROR_PNL_ERROR_TEMPERATURE
            = "NT_PANEL_ERROR_PNL_ERROR_TEMPERATURE";
        public const string NT_PANEL_ERROR_PNL_ERROR_SELECT_PANEL
            = "NT_PANEL_ERROR_PNL_ERROR_SELECT_PANEL";

        /// <summary>
        /// The sleep mode and power-off keys are separate values, each spread over two source
        /// lines; the string itself has no line break.
        /// </summary>
        public const string NT_PANEL_ERROR_PNL_ERROR_SLEEPMODE
            = "NT_PANEL_ERROR_PNL_ERROR_SLEEPMODE";
        public const string NT_PANEL_ERROR_PNL_ERROR_POWEROFF
            = "NT_PANEL_ERROR_PNL_ERROR_POWEROFF";

        public const string NT_PANEL_ERROR_PNL_ERROR_OTHERS = "NT_PANEL_ERROR_PNL_ERROR_OTHERS";

        /// <summary>
        /// Recovery outcome pair. The failed and success values differ only in their final word,
        /// and both differ from NT_PANEL_STATUS_PNL_RECOVER_LASTIMAGE in the status keys.
        /// </summary>
        public const string NT_PANEL_ERROR_PNL_ERROR_RECOVER_FAILED
            = "NT_PANEL_ERROR_PNL_ERROR_RECOVER_FAILED";
        public const string NT_PANEL_ERROR_PNL_ERROR_RECOVER_SUCCESS
            = "NT_PANEL_ERROR_PNL_ERROR_RECOVER_SUCCESS";

        #endregion

        /// <summary>
        /// 暗电流图片及缺陷图片信息
        /// </summary>
        public const string NT_PANEL_INFO_BELROREL_PANEL_CALIB_INFO
            = "NT_PANEL_INFO_BELROREL_PANEL_CALIB_INFO";

        /// <summary>
        /// 双通道模式下采集到的zero图像
        /// </summary>
        public const string NT_PNL_ERROR_DUAL_ACQ_ZERO_IMAGE = "NT_PNL_ERROR_DUAL_ACQ_ZERO_IMAGE";

        #endregion

        #region GEN 状态

        /// <summary>
        /// Gen KV 参数
        /// </summary>
        public const string NT_GEN_PARAM_KV = "NT_GEN_PARAM_KV";

        /// <summary>
        /// Gen Ma 参数
        /// </summary>
        public const string NT_GEN_PARAM_MA = "NT_GEN_PARAM_MA";

        /// <summary>
        /// Gen Ms 参数 (Exposure Time)
        /// </summary>
        public const string NT_GEN_PARAM_MS = "NT_GEN_PARAM_MS";

        /// <summary>
        /// Gen Mas 参数 (Dose)
        /// </summary>
        public const string NT_GEN_PARAM_MAS = "NT_GEN_PARAM_MAS";

        /// <summary>
        /// Gen EC 参数
        /// </summary>
        public const string NT_GEN_PARAM_EC = "NT_GEN_PARAM_EC";

        /// <summary>
        /// Gen ST 参数
        /// </summary>
        public const string NT_GEN_PARAM_ST = "NT_GEN_PARAM_ST";

        /// <summary>
        /// 废除
        /// </summary>
        public const string NT_GEN_PARAM_RE = "NT_GEN_PARAM_RE";

        /// <summary>
        /// 废除
        /// </summary>
        public const string NT_GEN_PARAM_WS = "NT_GEN_PARAM_WS";

        /// <summary>
        /// Gen Focus 参数
        /// </summary>
        public const string NT_GEN_PARAM_BU = "NT_GEN_PARAM_BU";

        /// <summary>
        /// Gen Board Hw 参数
        /// </summary>
        public const string NT_GEN_PARAM_FO = "NT_GEN_PARAM_FO";

        /// <summary>
        /// Gen Layout 参数
        /// </summary>
        public const string NT_GEN_PARAM_ET = "NT_GEN_PARAM_ET";

        /// <summary>
        /// 全曝光触发模式
        /// </summary>
        public const string NT_GEN_PARAM_XR = "NT_GEN_PARAM_XR";

        /// <summary>
        /// Gen Filter 参数
        /// </summary>
        public const string NT_GEN_PARAM_FI = "NT_GEN_PARAM_FI";

        /// <summary>
        /// Generator parameter keys without summaries. Each value repeats its identifier, so only
        /// the suffix after NT_GEN_PARAM_ separates one parameter key from another.
        /// </summary>
        public const string NT_GEN_PARAM_FS = "NT_GEN_PARAM_FS";
        public const string NT_GEN_PARAM_FN = "NT_GEN_PARAM_FN";

        /// <summary>
        /// Four more generator parameter keys without summaries, following the same rule that the
        /// value equals the identifier.
        /// </summary>
        public const string NT_GEN_PARAM_AP = "NT_GEN_PARAM_AP";
        public const string NT_GEN_PARAM_AT = "NT_GEN_PARAM_AT";
        public const string NT_GEN_PARAM_HE = "NT_GEN_PARAM_HE";
        public const string NT_GEN_PARAM_TB = "NT_GEN_PARAM_TB";


        /// <summary>
        /// Gen Mas Control 参数
        /// </summary>
        public const string NT_GEN_PARAM_MC = "NT_GEN_PARAM_MC";

        // Additional Parameter (QA)

        public const string NT_GEN_PARAM_KW = "NT_GEN_PARAM_KW";
        public const string NT_GEN_PARAM_DZERO = "NT_GEN_PARAM_DZERO";
        /// <summary>
        /// NT_GEN_PARAM_DAP here and NT_POST_DOSE_PARAM_GEN_PD_DAP further down are different
        /// strings, so each is its own key.
        /// </summary>
        public const string NT_GEN_PARAM_DAP = "NT_GEN_PARAM_DAP";
        public const string NT_GEN_PARAM_DT = "NT_GEN_PARAM_DT";
        public const string NT_GEN_PARAM_DSTATUS = "NT_GEN_PARAM_DSTATUS";

        public const string NT_GEN_PARAM_AK = "NT_GEN_PARAM_AK";
        public const string NT_GEN_PARAM_AM = "NT_GEN_PARAM_AM";
        public const string NT_GEN_PARAM_AC = "NT_GEN_PARAM_AC";

        /// <summary>
        /// This value both begins with NT_ and ends with _NT. Only a comparison of the full string
        /// identifies it.
        /// </summary>
        public const string NT_GEN_PARAM_GEN_STATUS_NT = "NT_GEN_PARAM_GEN_STATUS_NT";

        /// <summary>
        /// NT_GEN_PARAM_POST is a separate key from the NT_POST_DOSE_PARAM_GEN_PD keys further
        /// down, and neither value contains the other.
        /// </summary>
        public const string NT_GEN_PARAM_POST = "NT_GEN_PARAM_POST";
        public const string NT_GEN_PARAM_GENHEAT = "NT_GEN_PARAM_GENHEAT";
        public const string NT_GEN_PARAM_AECDOSE = "NT_GEN_PARAM_AECDOSE";

        /// <summary>
        /// Gen 警告
        /// </summary>
        public const string NT_GEN_WARN_WRNING = "NT_GEN_WARN_WRNING";

        /// <summary>
        /// Gen 警告消失
        /// </summary>
        public const string NT_GEN_WARN_OFFWARNING = "NT_GEN_WARN_OFFWARNING";

        /// <summary>
        /// Gen 电池状态
        /// </summary>
        public const string NT_GEN_BATTERY_STATUS = "NT_GEN_BATTERY_STATUS";

        /// <summary>
        /// Gen 球管故障
        /// </summary>
        public const string NT_GEN_TUBEHU_STATUS = "NT_GEN_TUBEHU_STATUS";

        /// <summary>
        /// Gen 高压发生器报警
        /// </summary>
        public const string NT_GEN_GENHU_STATUS = "NT_GEN_GENHU_STATUS";

        /// <summary>
        /// CALIBRATION 状态
        /// </summary>
        public const string NT_GEN_PATIENT_SIZE = "NT_GEN_PATIENT_SIZE";

        #endregion

        #region SYN 状态

        /// <summary>
        /// Syn Grid 参数
        /// </summary>
        public const string NT_SYN_GRID = "NT_SYN_GRID";

        /// <summary>
        /// Sdi 参数
        /// </summary>
        public const string NT_SYN_SID = "NT_SYN_SID";

        /// <summary>
        /// 滤线器参数
        /// </summary>
        public const string NT_SYN_FILTER = "NT_SYN_FILTER";

        /// <summary>
        /// 滤线器参数
        /// </summary>
        public const string NT_SYN_COLLIMATOR_PARAM = "NT_SYN_COLLIMATOR_PARAM";

        /// <summary>
        /// 遮光板参数
        /// </summary>
        public const string NT_SYN_SHUTTER_PARAM = "NT_SYN_SHUTTER_PARAM";

        /// <summary>
        /// ROI key without a summary. Like the collimator and shutter keys, its value ends in
        /// _PARAM, while the grid, SID and filter keys do not.
        /// </summary>
        public const string NT_SYN_ROI_PARAM = "NT_SYN_ROI_PARAM";


        #endregion

        #region 中间模块硬件（HW）

        /// <summary>
        /// NT_HW_SEQUENCE is a leading substring of the three keys that follow. Code matching by
        /// prefix would catch all four, so only an exact comparison tells them apart.
        /// </summary>
        public const string NT_HW_SEQUENCE = "NT_HW_SEQUENCE";
        public const string NT_HW_SEQUENCE_SEQUENCEEND = "NT_HW_SEQUENCE_SEQUENCEEND";
        public const string NT_HW_SEQUENCE_COMMSTATUS = "NT_HW_SEQUENCE_COMMSTATUS";
        public const string NT_HW_SEQUENCE_SHUTDOWN = "NT_HW_SEQUENCE_SHUTDOWN";

        #endregion

        #region 球管利用报警 GEN

        /// <summary>
        /// The post-dose keys reuse generator parameter names, but with KVP where the generator key
        /// has KV. All five carry the NT_POST_DOSE_PARAM_GEN_PD prefix, so none equals an
        /// NT_GEN_PARAM key.
        /// </summary>
        public const string NT_POST_DOSE_PARAM_GEN_PD_DAP = "NT_POST_DOSE_PARAM_GEN_PD_DAP";
        public const string NT_POST_DOSE_PARAM_GEN_PD_KVP = "NT_POST_DOSE_PARAM_GEN_PD_KVP";
        public const string NT_POST_DOSE_PARAM_GEN_PD_MA = "NT_POST_DOSE_PARAM_GEN_PD_MA";
        public const string NT_POST_DOSE_PARAM_GEN_PD_MAS = "NT_POST_DOSE_PARAM_GEN_PD_MAS";
        public const string NT_POST_DOSE_PARAM_GEN_PD_MS = "NT_POST_DOSE_PARAM_GEN_PD_MS";

        #endregion

        #region 一票通接口

        /// <summary>
        /// The code entry and code error keys form their own region, sharing only the NT_CODE
        /// prefix.
        /// </summary>
        public const string NT_CODE_ENTER = "NT_CODE_ENTER";
        public const string NT_CODE_ERROR = "NT_CODE_ERROR";

        #endregion

        #region 探测器拍摄通知

        /// <summary>
        /// 拍摄完成
        /// </summary>
        public const string NT_OTC_PARAM_ACCEPT = "NT_OTC_PARAM_ACCEPT";

        /// <summary>
        /// 拍摄失败
        /// </summary>
        public const string NT_OTC_PARAM_REJECT = "NT_OTC_PARAM_REJECT";

        /// <summary>
        /// 选择视图切换
        /// </summary>
        public const string NT_OTC_PARAM_SELECTEDVIEW = "NT_OTC_PARAM_SELECTEDVIEW";

        #endregion

        #region 拼接模式下相关硬件消息通知类型

        /// <summary>
        /// 拼接模式下,机身总拍摄次数
        /// </summary>
        public const string NT_HW_STITCH_PARAM_TOTAL_IMAGE = "NT_HW_STITCH_PARAM_TOTAL_IMAGE";

        /// <summary>
        /// 拼接拍摄方向
        /// </summary>
        public const string NT_HW_STITCH_PARAM_DIRECTION = "NT_HW_STITCH_PARAM_DIRECTION";

        /// <summary>
        /// 拼接拍摄开始
        /// </summary>
        public const string NT_HW_STITCH_PARAM_START = "NT_HW_STITCH_PARAM_START";

        /// <summary> 
        /// 拼接拍摄曝光准备
        /// </summary>
        public const string NT_HW_STITCH_PARAM_EXP_READY = "NT_HW_STITCH_PARAM_EXP_READY";

        /// <summary> 
        /// 拼接拍摄额外曝光准备
        /// </summary>
        public const string NT_HW_STITCH_PARAM_EXTRA_EXP_READY = "NT_HW_STITCH_PARAM_EXTRA_EXP_READY";

        /// <summary>
        /// 拼接拍摄硬件状态
        /// </summary>
        public const string NT_HW_STITCH_PARAM_HW_STATUS = "NT_HW_STITCH_PARAM_HW_STATUS";

        /// <summary>
        /// 取消扫描成像
        /// </summary>
        public const string NT_HW_STITCH_PARAM_CANCEL = "NT_HW_STITCH_PARAM_CANCEL";

        /// <summary>
        /// 退出扫描成像
        /// </summary>
        public const string NT_HW_STITCH_PARAM_EXIT  = "NT_HW_STITCH_PARAM_EXIT ";

		/// <summary>
		/// Sits in the stitch-mode region but uses the NT_CARD2 prefix instead of NT_HW_STITCH, so
		/// it does not share that group's leading substring.
		/// </summary>
		public const string NT_CARD2_PERSONMSG ="NT_CARD2_PERSONMSG";
        #endregion

        #region 硬件的状态检测

        /// <summary>
        /// 硬件状态检测通过
        /// </summary>
        public const string NT_MSG_HW_STATUS_REAGY = "MSG_HW_STATUS_REAGY";

        /// <summary>
        /// 硬件状态检测不通过
        /// </summary>
        public const string NT_MSG_HW_STATUS_UNREAGY = "MSG_HW_STATUS_UNREAGY";
        #endregion
    }
}
