/*
 * Declares the integer numbers of the hardware and UI window messages, all counted up from
 * WM_USER. Nested enums give the codes those messages carry, and nested structs give their
 * payloads. The constants are compile-time ints and the enums are int-based, so a received number
 * is matched by comparing it with a constant or by casting it to the right enum. Nothing here
 * holds state or runs logic, and every type is nested, so code outside the class names it as
 * HARDWAREMESSAGE.GEN_PARAM and the like. Enum values are fixed codes, not counters, so many sets
 * skip numbers, mix hex with decimal and are not declared in numeric order.
 */
using System;
using Belrorel.Library.DataModel;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Only constants and nested types are declared and there are no instance members, so nothing
    /// needs to be created to use it.
    /// </summary>
    public class HARDWAREMESSAGE
    {
        /// <summary>
        /// Windows leaves message numbers from WM_USER (1024, 0x0400) upward for private use, so
        /// both ranges built on it stay clear of system messages.
        /// </summary>
        public const int WM_USER = 1024;
        /// <summary>
        /// Hardware messages start at 1024 + 1100 = 2124, so MSG_HW_NOTIFY is 2125 and
        /// MSG_PNL_ACQUISITION is 2124 + 50 = 2174.
        /// </summary>
        public const int WM_BELROREL_HW = WM_USER+1100;
        /// <summary>
        /// UI messages start at 1024 + 1000 = 2024, only 100 below the hardware base, so a UI
        /// offset of 100 or more would land on a hardware number; MSG_UI_CALIBRATION_MODE is 2024 +
        /// 25 = 2049.
        /// </summary>
        public const int WM_BELROREL_UI = WM_USER+1000;
        /// <summary>
        /// The offsets below are listed out of order, but each is used once. Taken offsets are 0 to
        /// 20, 27, 28, 29, 32, 50 and 51. A new message needs an offset outside that list, or it
        /// will be matched as an existing one.
        /// </summary>
        public const int MSG_HW_SEQUENCE = WM_BELROREL_HW;
        public const int MSG_HW_NOTIFY = WM_BELROREL_HW + 1;
        public const int MSG_PANEL_INFO = WM_BELROREL_HW + 2;
        public const int MSG_PANEL_STATUS = WM_BELROREL_HW + 3;
        public const int MSG_GEN_PARAM = WM_BELROREL_HW + 5;
        public const int MSG_POST_DOSE_PARAM = WM_BELROREL_HW + 20;
        public const int MSG_HW_STATUS = WM_BELROREL_HW + 32;
        public const int MSG_SYN_SID = WM_BELROREL_HW + 10;
        public const int MSG_SYN_COLLIMATOR = WM_BELROREL_HW + 11;
        public const int MSG_SYN_ERROR = WM_BELROREL_HW + 12;
        public const int MSG_SYN_BUCKY = WM_BELROREL_HW + 13;
        public const int MSG_SYN_GRID = WM_BELROREL_HW + 16;
        public const int MSG_SYN_STAND = WM_BELROREL_HW + 17;
        public const int MSG_SYN_FILTER = WM_BELROREL_HW + 18;
        public const int MSG_OTC = WM_BELROREL_HW + 19;
        public const int MSG_CODE_ENTER = WM_BELROREL_HW + 14;
        public const int MSG_CODE_ERROR = WM_BELROREL_HW + 15;
        public const int MSG_PNL_ACQUISITION = WM_BELROREL_HW + 50;
        public const int MSG_STITCHING_PARAM = WM_BELROREL_HW + 28;
        public const int MSG_OTC_PARAM = WM_BELROREL_HW + 29;
        /// <summary>
        /// Offset 4 is declared late but falls numerically between MSG_PANEL_STATUS (3) and
        /// MSG_GEN_PARAM (5), giving 2128.
        /// </summary>
        public const int MSG_PANEL_ERROR = WM_BELROREL_HW + 4;
        public const int MSG_GEN_EXPOSURE = WM_BELROREL_HW + 6;
        public const int MSG_GEN_ERR = WM_BELROREL_HW + 7;
        public const int MSG_GEN_WARN = WM_BELROREL_HW + 8;
        public const int MSG_GEN_ERRWARN = WM_BELROREL_HW + 27;
        public const int MSG_SYN_STATUS = WM_BELROREL_HW + 9;
        public const int MSG_DUAL_ENERGY_PARAM = WM_BELROREL_HW + 51;

        public const int MSG_UI_CALIBRATION_MODE = WM_BELROREL_UI + 25;

        /// <summary>
        /// The last two members have no explicit value, so they follow SECOND_EXP_BEGIN and become
        /// 3 and 4; inserting a member above them would shift both codes.
        /// </summary>
        public enum DUAL_ENERGY_PARA
        {
            DUALENERGY_ABORT = 1,      // 双能曝光中止
            SECOND_EXP_BEGIN = 2,
            DUALENERGY_EXPOSURE_FIRST,
            DUALENERGY_EXPOSURE_SECOND
        }

        /// <summary>
        /// In a default instance both indexes are 0 and strDetectorType is null, so readers must
        /// handle a null string.
        /// </summary>
        public struct BELROREL_CALIB_INFO
        {
            public Int32 nPanelIndex;
            public Int32 nCalibrationIndex;
            public string strDetectorType;
        }

        /// <summary>
        /// This struct has the same shape as BELROREL_HW_COLLIMATOR but is a separate type. One
        /// cannot be assigned to the other, so fWidth and fHeight have to be copied field by field.
        /// </summary>
        public struct BELROREL_COLLIMATOR_ZERO
        {
            public float fWidth;
            public float fHeight;
        }

        /// <summary>
        /// 矫正参数。
        /// </summary>
        public struct BELROREL_CORRECTIONPARAM
        {
            /// <summary>
            /// nKVP and nFKVP are float despite the n prefix, so fractional values are kept; nSID
            /// and nGridSpeed are the only integer fields.
            /// </summary>
            public float nKVP;
            public float nFKVP;
            public Int32 nSID;
            public Int32 nGridSpeed;
            public float fmA;
            public float fmS;
            public float fFMA;
            public string strBodySize;
            public string strGrid;
        }

        public struct BELROREL_HW_COLLIMATOR
        {
            public float fWidth;
            public float fHeight;
        }

        public struct BELROREL_IMAGE_EXI
        {
                    /// <summary>
                    /// Both values are float despite the n prefix.
                    /// </summary>
                    public float nImageStandardEXI;
                    public float nImageReferenceEXI;
        }

        //Base image Para
        public struct BELROREL_IMAGE_INFO
        {
                    public Int32 nimageType;  //raw;hot;offset;gain;defect;flat;dark
                    public Int32 nWidth;//图像宽
                    public Int32 nHeight;//图像高
                    public Int32 nBits;//图像深度
                    /// <summary>
                    /// Only the address of the pixel buffer is held. Copying the struct copies the
                    /// pointer, not the pixels, so the buffer must outlive every copy.
                    /// </summary>
                    public IntPtr pwData;//指向图像数据的指针
        }

        /// <summary>
        /// Zero is LOG, so a default-initialised field reads as LOG.
        /// </summary>
        public enum BELROREL_MSG_ACTION
        {
            LOG = 0,
            PROMPT = 1,
            MSGBOX = 2,
        };

        public enum BELROREL_MSG_CATEGORY
        {
            INFO = 0,
            WARNING = 1,
            ERROR = 2,
        };

        /// <summary>
        /// UNKNOWN is 10, not 2. C# lets any int be cast to this enum without error, so values such
        /// as 2 to 9 arrive unnamed and need their own branch.
        /// </summary>
        public enum BELROREL_MSG_MODULE
        {
            GENERATOR = 0,
            DETECTOR = 1,
            UNKNOWN = 10,
        };

        /// <summary>
        /// sLastCalibrationDateTime is kept as text and not parsed here. The string fields are null
        /// in a default instance.
        /// </summary>
        public struct BELROREL_PANEL_INFO
        {
            public Int32 nColumn;
            public Int32 nRow;
            public Int32 nBits;
            public float fDetectorTemperature;
            public float fDetectorElementPhysicalSize;
            public float fDetectorElementSpacing;
            public string sDetectorType;
            public string sDetectorID;
            public string sDetectorBinning;
            public string sLastCalibrationDateTime;     // yyyy-mm-dd-hh-mm-ss
        }

        public struct BELROREL_PANEL_XRAY_WINDOW_INFO
        {
            public Int32 nCurrentXRayWindow;
            public Int32 nMinXRayWindow;
            public Int32 nMidXRayWindow;
            public Int32 nMaxXRayWindow;
        }

        /// <summary>
        /// Severity rises with the value, from 0 normal to 2 low, which is the reverse of
        /// declaration order. GEN_GENHU_STATUS and GEN_TUBEHU_STATUS follow the same 0-1-2 pattern.
        /// </summary>
        public enum GEN_BATTERY_STATUS
        {
            BATTERY_LOW = 2,
            BATTERY_WARNING = 1,
            BATTERY_NORMAL = 0,
        }

        /// <summary>
        /// STANDBY is 9, not 4, so PREPRESS to RELEASE take 1 to 3, and a test value &gt; RELEASE
        /// matches only STANDBY among the named members.
        /// </summary>
        public enum GEN_EXPOSURE
        {
            PREPRESS = 1,
            TUBEREADY = 2,
            RELEASE = 3,
            STANDBY = 9,
        };

        public enum GEN_GENHU_STATUS
        {
            GENHU_TOO_HIGH = 2,
            GENHU_WARNING = 1,
            GENHU_NORMAL = 0,
        }

        /// <summary>
        /// Codes mix hex and decimal. GEN_PARAM_FI = 0x10 = 16 directly follows GEN_PARAM_XR = 15,
        /// and GEN_PARAM_AT = 20 is 0x14. GEN_PARAM_KV = 0x40 = 64 belongs with the other 0x4x
        /// codes despite its early position, so compare by value, not by position.
        /// </summary>
        public enum GEN_PARAM
        {
            GEN_COMM_STATUS = 0,
            GEN_PARAM_KV = 0x40,
            GEN_PARAM_MA = 1,
            GEN_PARAM_MS = 2,
            GEN_PARAM_MAS = 3,
            GEN_PARAM_ER = 4,
            GEN_PARAM_EL = 5,
            GEN_PARAM_EC = 6,
            GEN_PARAM_ST = 7,
            GEN_PARAM_RE = 8,
            GEN_PARAM_WS = 9,
            GEN_PARAM_BU = 10,
            GEN_PARAM_FO = 11,
            GEN_PARAM_ET = 12,
            GEN_PARAM_PR = 13,
            GEN_PARAM_PR0 = 14,
            GEN_PARAM_XR = 15,
            GEN_PARAM_FI = 0x10,
            GEN_PARAM_FS = 0x11,
            GEN_PARAM_FN = 0x41,
            GEN_PARAM_AP = 0x13,
            GEN_PARAM_AT = 20,
            GEN_PARAM_HE = 0x15,
            GEN_PARAM_TB = 0x16,
            GEN_PARAM_MC = 0x17,
            GEN_PARAM_FC = 0x18,
            GEN_PARAM_CWS = 0x19,
            GEN_PARAM_CBU = 0x1a,
            GEN_PARAM_CTO = 0x1b,
            GEN_PARAM_CFL = 0x1c,
            GEN_PARAM_CSR = 0x1d,
            GEN_PARAM_CAE = 30,
            GEN_PARAM_CFI = 0x1f,
            GEN_PARAM_CFS = 0x20,
            GEN_PARAM_KW = 0x21,
            GEN_PARAM_GC = 0x22,
            GEN_PARAM_HH = 0x23,
            GEN_PARAM_GM = 0x24,
            GEN_PARAM_CA = 0x25,
            GEN_PARAM_DAP = 0x42,
            GEN_PARAM_DRF = 0x26,
            GEN_PARAM_DZERO = 0x27,
            GEN_PARAM_DT = 40,
            GEN_PARAM_DSTATUS = 0x29,
            GEN_PARAM_DV = 0x2a,
            GEN_PARAM_OTC_STATUS = 0x2b,
            GEN_PARAM_AK = 0x2c,
            GEN_PARAM_AM = 0x2d,
            GEN_PARAM_AC = 0x30,
            /// <summary>
            /// GEN_STATUS_NT = 70 is 0x46, between GEN_PARAM_AECDOSE 0x44 and GEN_PARAM_POST 0x47;
            /// 0x45 has no member.
            /// </summary>
            GEN_STATUS_NT = 70,
            GEN_PARAM_POST = 0x47,
            GEN_PARAM_GENHEAT = 0x43,
            GEN_PARAM_AECDOSE = 0x44,
            /// <summary>
            /// These three members share their names with the enums GEN_BATTERY_STATUS,
            /// GEN_TUBEHU_STATUS and GEN_GENHU_STATUS. A bare name inside the class means the enum
            /// type, so the member must be written in full, for example
            /// GEN_PARAM.GEN_BATTERY_STATUS.
            /// </summary>
            GEN_BATTERY_STATUS = 0x48,
            GEN_TUBEHU_STATUS = 0x49,
            GEN_GENHU_STATUS = 0x4a,
            GEN_PARAM_PATIENT_BODYSIZE  = 80
        }

        /// <summary>
        /// Larger bodies get larger values, from 1 paediatric to 4 large. Zero has no member, so a
        /// default field holds an unnamed size.
        /// </summary>
        public enum GEN_Patient_Size
        {
            PATIENT_BODYSIZE_LARGE = 4,
            PATIENT_BODYSIZE_MEDIUM = 3,
            PATIENT_BODYSIZE_SMALL = 2,
            PATIENT_BODYSIZE_PAEDIATRIC = 1
        }

        public enum GEN_TUBEHU_STATUS
        {
            TUBEHU_TOO_HIGH = 2,
            TUBEHU_WARNING = 1,
            TUBEHU_NORMAL = 0,
        }

        public enum GEN_WARN
        {
            GEN_WARNING = 0,
            GEN_OFFWARNING = 1,
        }

        /// <summary>
        /// Every field is zero in a default instance, which a reader cannot tell apart from a real
        /// zero value.
        /// </summary>
        public struct GenDualEnergyParameter
        {
            public Int32 nWS;
            public Int32 nET;
            public Int32 nFO;
            public Int32 nAECFieldSel;
            public float fAECDensity;
            public float fKV;
            public float fMA;
            public float fMS;
            public float fMAS;
            public float fPostMS;
            public float fPostMAS;
            public float fDAP;

        }

        /// <summary>
        /// These are fixed codes with gaps: 7 and 9 to 29 have no member. BELROREL_DEVICE_RESET =
        /// 30 is declared after 31 and 32, and the SELECT_WS members jump to 131–133. Range checks
        /// must therefore use the numbers, not the listing order.
        /// </summary>
        public enum HW_NOTIFY
        {
            BELROREL_WARNING = 0,
            BELROREL_ERROR = 1,
            BELROREL_WARNINGERROR = 2,
            BELROREL_STITCHING_INFO = 3,
            BELROREL_INFO = 4,
            BELROREL_DEVICE_AUTO_INFOR = 5,   // 设备自动获得信息
            BELROREL_DEVICE_INFOR = 6,        // 设备交互信息
            BELROREL_DEVICE_INFOR_DISEXP = 8, // 禁止曝光
            BELROREL_DEVICE_INFOR_ENEXP = 31,  // 允许曝光
            BELROREL_RECOVER_P_ERROR = 32,    // 平板恢复失败
            BELROREL_DEVICE_RESET = 30, 

            BELROREL_DEVICE_SELECT_WS_BEGIN = 131,  
            BELROREL_DEVICE_SELECT_WS_ING = 132,  
            BELROREL_DEVICE_SELECT_WS_END = 133,  
        }

        /// <summary>
        /// With no explicit values, members run from 0 to 4 in declaration order, so reordering or
        /// inserting a member changes the codes.
        /// </summary>
        public enum HW_NOTIFY_INFO
        {
            SELECT_WS_START,
            SELECT_WS_GEN,
            SELECT_WS_PANEL,
            SELECT_WS_FAILED,
            SELECT_WS_SUCCESS,
        }

        /// <summary>
        /// SHUTDOWN is 14 although declared last, filling the gap between PREHANDSWITCHRELEASE (13)
        /// and HANDSWITCHPRESS (15). A test such as value &gt;= HANDSWITCHPRESS therefore excludes
        /// SHUTDOWN.
        /// </summary>
        public enum HW_SEQUENCE
        {
            HWCOMMSTATUS = 0,
            HWREADY = 1,
            SEQUENCEBEGIN = 2,
            GENREADY = 3,
            XRAYWINDOWON = 4,
            XRAYON = 5,
            XRAYOFF = 6,
            XRAYWINDOWOFF = 7,
            READIMG = 8,
            SEQUENCEEND = 9,
            HWPREPARE = 10,
            XRAYOFF_DIRECT = 11,
            PREHANDSWITCHPRESS = 12, // Handswitch pressed
            PREHANDSWITCHRELEASE = 13, // Handswitch released
            HANDSWITCHPRESS = 15,
            HANDSWITCHRELEASE = 16,

            SHUTDOWN = 14
        }

        public enum MSG_HW_STATUS_MSG
        {
            /// <summary>
            /// Ready is 1 and not ready is 0, so a default-initialised value reads as
            /// MSG_HW_STATUS_UNREAGY.
            /// </summary>
            MSG_HW_STATUS_REAGY = 1,
            MSG_HW_STATUS_UNREAGY = 0,
        }


        public enum MSG_OTC_REJECT_REASON
        {
            REJECT_REASON_TEST = 1,//  1——  test reject,
            REJECT_REASON_NOUSE = 2,// 2——  non usable state
            REJECT_REASON_ORTHER = 3,// 3—— 其他。
        }
        /// <summary>
        /// OTC_AUTO and OTC_READY both equal 2, so a received 2 matches either name in a
        /// comparison. A switch cannot list them as separate cases, and ToString on that value may
        /// return either name.
        /// </summary>
        public enum OTC
        {
            OTC_NORMAL = 0,
            OTC_MANUAL = 1,
            OTC_AUTO = 2,
            OTC_READY = 2,
        }

        public enum OTC_PARAM
        {
            /// <summary>
            /// Codes run from 0x65 = 101 to 0x7a = 122, with 104 and 105 unused.
            /// OTC_PARAM_TABLE_GRID120 = 110 is 0x6e and OTC_PARAM_TABLE_FPDABSENT = 120 is 0x78,
            /// so the list is contiguous from 106 despite the mixed notation.
            /// </summary>
            OTC_PARAM_ACCEPT = 0x65,
            OTC_PARAM_REJECT = 0x66,
            OTC_PARAM_SELECTEDVIEW = 0x67,
            OTC_PARAM_WALL_GRID120 = 0x6a,
            OTC_PARAM_WALL_GRID180 = 0x6b,
            OTC_PARAM_WALL_GRIDABSENT = 0x6c,
            OTC_PARAM_WALL_GRIDPARALLEL = 0x6d,
            OTC_PARAM_TABLE_GRID120 = 110,
            OTC_PARAM_TABLE_GRID180 = 0x6f,
            OTC_PARAM_TABLE_GRIDABSENT = 0x70,
            OTC_PARAM_TABLE_GRIDPARALLEL = 0x71,
            OTC_PARAM_WALL_FPD4335 = 0x72,
            OTC_PARAM_WALL_FPD3543 = 0x73,
            OTC_PARAM_WALL_FPDABSENT = 0x74,
            OTC_PARAM_WALL_FPDPARALLEL = 0x75,
            OTC_PARAM_TABLE_FPD4335 = 0x76,
            OTC_PARAM_TABLE_FPD3543 = 0x77,
            OTC_PARAM_TABLE_FPDABSENT = 120,
            OTC_PARAM_TABLE_FPDPARALLEL = 0x79,
            OTC_PARAM_EXPOSTATE = 0x7a,
        }

        /// <summary>
        /// This enum shares its name with the member OTC_PARAM.OTC_PARAM_EXPOSTATE (0x7a), so the
        /// type is reached as HARDWAREMESSAGE.OTC_PARAM_EXPOSTATE.
        /// </summary>
        public enum OTC_PARAM_EXPOSTATE
        {
            ENABLE_EXPOSE = 0,
            XRAYON = 1,
            DISABLE_EXPOSE = 2,
        }

        /// <summary>
        /// Only 0 to 2 form a rising scale, and 3 to 6 are further states. A test such as value
        /// &gt;= BATTERY_TOO_LOW would therefore also catch BATTERY_NORMAL_LV1, BATTERY_NA and the
        /// rest.
        /// </summary>
        public enum PANEL_BATTERY_STATUS
        {
            BATTERY_NORMAL = 0,
            BATTERY_LOW = 1,
            BATTERY_TOO_LOW = 2,
            BATTERY_NORMAL_LV1 = 3,
            BATTERY_NORMAL_LV2 = 4,
            BATTERY_CLEAR = 5,
            BATTERY_NA = 6,
        }

        /// <summary>
        /// Zero means success and 12 reports a successful recovery, so a nonzero value is not
        /// always a failure; 13 and 14 have no member.
        /// </summary>
        public enum PANEL_ERROR
        {
            PNL_ERROR_SUCCESS = 0,
            PNL_ERROR_INIT = 1,
            PNL_ERROR_COMMUNICATION = 2,
            PNL_ERROR_ACQ_NOT_END = 3,
            PNL_ERROR_BATTERY = 4,
            PNL_ERROR_WIFI = 5,
            PNL_ERROR_TEMPERATURE = 6,
            PNL_ERROR_SELECT_PANEL = 7,
            PNL_ERROR_SLEEPMODE = 8,
            PNL_ERROR_POWEROFF = 9,
            PNL_ERROR_OTHERS = 10,
            PNL_ERROR_RECOVER_FAILED = 11,
            PNL_ERROR_RECOVER_SUCCESS = 12,
            PNL_ERROR_DUAL_ACQ_ZERO_IMAGE = 15,

        }

        /// <summary>
        /// Members ending in _B have values of their own, not the plain member's value plus a fixed
        /// step. For example, 2 sits beside 0xb = 11, 3 beside 12, 0x19 beside 0x1a, 0x69 beside
        /// 0x6d, and 0x6a beside 110 (0x6e).
        /// </summary>
        public enum PANEL_INFO
        {
            PANEL_INFO_LEVEL = 0,
            PANEL_DATA_LEVEL = 1,
            BELROREL_PANEL_INFO_BATTERY_CHARGE = 2,
            BELROREL_PANEL_INFO_BATTERY_CHARGE_B = 0xb,
            BELROREL_PANEL_INFO_WIFI_LEVEL = 3,
            BELROREL_PANEL_INFO_WIFI_LEVEL_B = 12,
            BELROREL_PANEL_INFO_X_WINDOW = 4,
            BELROREL_PANEL_INFO_BATTERY_CHARGING = 5,
            BELROREL_PANEL_WARN_EVENT = 6,
            BELROREL_PANEL_ERROR_EVENT = 7,
            BELROREL_PANEL_FLAT_IMAGE_CHECK = 8,
            BELROREL_PANEL_DARK_IMAGE_CHECK = 9,
            BELROREL_PANEL_RREVIEW_DATA_LEVEL = 10,
            IMAGE_EXI = 15,
            IMAGE_STANDARD_EXI = 0x10,
            BELROREL_PANEL_CALIB_INFO = 0x18,
            BELROREL_PANEL_INFO_TEMPERATURE = 0x19,
            BELROREL_PANEL_INFO_TEMPERATURE_B = 0x1a,
            PNL_TEMPER_STATUS = 0x69,
            PNL_TEMPER_STATUS_B = 0x6d,
            PNL_WIFI_STATUS = 0x6a,
            PNL_WIFI_STATUS_B = 110,
            PNL_BATTERY_STATUS = 0x6b,
            PNL_BATTERY_STATUS_B = 0x6c,
            PNL_TEMPER_VALUE = 0x6f,
            PNL_MONITOR_PANELXML = 0x71,
        }

        public enum PANEL_MONITOR
        {
            PANELXML_NOTMONITOR = 0,
            PANELXML_MONITOR = 1,
        }

        /// <summary>
        /// PNL_READING_PROGRESS is 0x29 = 41 and PNL_RECOVER_LASTIMAGE is 0x17 = 23, so the list is
        /// not in numeric order; 16 to 19 have no member.
        /// </summary>
        public enum PANEL_STATUS
        {
            PNL_READY = 1,
            PNL_WINDOWON = 2,
            PNL_WINDOWOFF = 3,
            PNL_READING = 4,
            PNL_PREPARE = 5,
            PNL_STANDBY = 6,
            PNL_ABORT = 7,
            PNL_IMGREADY = 8,
            PNL_WAKEBEGIN = 9,
            PNL_WAKEEND = 10,
            PNL_USB_READY = 11,
            PNL_USB_BUSY = 12,
            PNL_ACTUAL_MODE = 13,
            PNL_OFSBEGIN = 14,
            PNL_OFSEND = 15,
            PNL_ACQ_PREVIEW = 20,
            PNL_ACQ_FAILED = 21,
            PNL_READING_PROGRESS = 0x29,
            PNL_RECOVER_LASTIMAGE = 0x17,
            PNL_GHOST_CAL_END = 105,
        }

        /// <summary>
        /// Values do not follow severity: TEMPER_TOO_HIGH is 1, TEMPER_HIGH is 2 and TEMPER_TOO_LOW
        /// is -1. Compare against named members rather than with greater-than or less-than, and
        /// read the value as signed.
        /// </summary>
        public enum PANEL_TEMPER_STATUS
        {
            TEMPER_TOO_HIGH = 1,
            TEMPER_HIGH = 2,
            TEMPER_NORMAL = 0,
            TEMPER_TOO_LOW = -1,
            TEMPER_NA = 3,
            TEMPER_CLEAR = 4,
        }

        public enum PANEL_TEMPER_VALUE
        {
            TEMPER_OK = 0,
            TEMPER_ERROR = 1,
        }

        public enum PANEL_WAKE
        {
            WAKE_INITIAL = 0,
            WAKE_SWITCH_PNL = 1,
            WAKE_SWITCH_XWINDOW = 2,
            WAKE_WAKEUP = 3,
            WAKE_OFFSET = 4,
            WAKE_RECONNECT = 5,
        }

        /// <summary>
        /// As in PANEL_BATTERY_STATUS, only 0 to 2 rise in order. Here WIFI_NA is 5 and WIFI_CLEAR
        /// is 6, the reverse of BATTERY_CLEAR 5 and BATTERY_NA 6, so the two sets cannot share one
        /// mapping.
        /// </summary>
        public enum PANEL_WIFI_STATUS
        {
            WIFI_NORMAL = 0,
            WIFI_LOW = 1,
            WIFI_TOO_LOW = 2,
            WIFI_NORMAL_LV1 = 3,
            WIFI_NORMAL_LV2 = 4,
            WIFI_NA = 5,
            WIFI_CLEAR = 6,
        }

        /// <summary>
        /// The five codes 0 to 4 are contiguous, with no gaps.
        /// </summary>
        public enum POST_DOSE_PARAM
        {
            GEN_PD_KVP = 0,
            GEN_PD_MA = 1,
            GEN_PD_MS = 2,
            GEN_PD_MAS = 3,
            GEN_PD_DAP = 4,
        }

        /// <summary>
        /// Values 0 to 12 run without gaps, and 0 is the value of a default-initialised field.
        /// </summary>
        public enum SIEMENS_DROCSTATUSINFO
        {
            NEIN = 0,
            SYSTEM_READY = 1,
            NO_PATIENT = 2,
            NO_IMAGE_MEMORY = 3,
            SERVICE_MODE = 4,
            FD_ERROR = 5,
            FLC_ON_ERROR = 6,
            ACQ_BLOCKED_BY_HIPAA = 7,
            NO_OGP_SELECTED = 8,
            FD_RECOVERING = 9,
            NO_FLUORO_RAD_MODE_SELECTED = 10,
            FD_TOO_HOT = 11,
            NO_XRAY_BEC_FOLDER_PROTECTED = 12,
        }

        /// <summary>
        /// Codes run without gaps from 0 to 30; the last two are written in hex as 0x1d = 29 and
        /// 0x1e = 30.
        /// </summary>
        public enum STITCHING_PARAM
        {
            STITCH_PARAM_SETUP_RECEIVED = 0,
            STITCH_PARAM_SETUP_AVAIABLE = 1,
            STITCH_PARAM_SETUP_MOVING = 2,
            STITCH_PARAM_SETUP_STOP = 3,
            STITCH_PARAM_SETUP_REACHED = 4,
            STITCH_PARAM_SETUP_ADJUSTED = 5,
            STITCH_PARAM_SETUP_REJECTED = 6,
            STITCH_PARAM_SETUP_ADJUST_REJECTED = 7,
            STITCH_PARAM_SETUP_ADJUST_OK = 8,
            STITCH_PARAM_START = 9,
            STITCH_PARAM_READYTOMOVE = 10,
            STITCH_PARAM_MOVING_STEP = 11,
            STITCH_PARAM_POSITION_REACHED = 12,
            STITCH_PARAM_EXP_READY = 13,
            STITCH_PARAM_READY_M_EXTRA = 14,
            STITCH_PARAM_MOVEINFG_EXTRA = 15,
            STITCH_PARAM_EXTRA_IMAGE_REACHED = 16,
            STITCH_PARAM_EXTRA_EXP_READY = 17,
            STITCH_PARAM_FINISHED = 18,
            STITCH_PARAM_CANCEL = 19,
            STITCH_PARAM_OFF = 20,
            STITCH_PARAM_EXP_DONE = 21,
            STITCH_PARAM_ACCEPT = 22,
            STITCH_PARAM_REJECT = 23,
            STITCH_PARAM_TOTAL_IMAGE = 24,
            STITCH_PARAM_CUR_IMAGE = 25,
            STITCH_PARAM_EXTRA_IMAGE = 26,
            STITCH_PARAM_EXIT = 27,
            STITCH_PARAM_DIRECTION = 28,
            STITCH_PARAM_HW_STATUS = 0x1d,
            STITCH_PARAM_U_FINISHED = 0x1e,
        }

        public enum STITCH_HW_STATUS
        {
            HW_NOT_READY = 0,
            HW_READY = 1,
        }

        /// <summary>
        /// SYN_BUCKY_UNKNOW is 2. Any other int still casts to this enum without error, so
        /// unmatched values need their own branch.
        /// </summary>
        public enum SYN_BUCKY
        {
            SYN_BUCKY_PORTRAIT = 0,
            SYN_BUCKY_LANDSCAPE = 1,
            SYN_BUCKY_UNKNOW = 2,
        }

        public enum SYN_COLLIMATOR
        {
            COLLIMATOR_PARAM = 1,
            ROI_PARAM = 2,
            MSG_SYN_COLLIMATOR_ZERO = 3,
        }

        public enum SYN_FILTER
        {
            SYN_FILTER_0 = 0,
            SYN_FILTER_1 = 1,
            SYN_FILTER_2 = 2,
            SYN_FILTER_3 = 3,
        }

        /// <summary>
        /// Absent is 0 and present is 1, ahead of the specific grid codes 2 to 9. A test value !=
        /// SYN_GRID_ABSENT therefore also holds for SYN_GRID_UNKNOW.
        /// </summary>
        public enum SYN_GRID
        {
            SYN_GRID_ABSENT = 0,
            SYN_GRID_PRESENT = 1,
            SYN_GRID_120 = 2,
            SYN_GRID_180 = 3,
            SYN_GRID_UNKNOW = 4,
            SYN_GRID_120_ROTATE = 5,
            SYN_GRID_PARALLEL = 6,
            SYN_GRID_100 = 7,
            SYN_GRID_150 = 8,
            SYN_GRID_PARTINSERT = 9 //Grid Partial Insert
        }

        /// <summary>
        /// Value 5 has no member; it falls between SYN_GEN_EIPOFF (4) and SYN_XRAYWINDOW_ON (6).
        /// </summary>
        public enum SYN_STATUS
        {
            SYN_GEN_PREPARE = 0,
            SYN_GEN_READY = 1,
            SYN_GEN_OVER = 2,
            SYN_GEN_EIPON = 3,
            SYN_GEN_EIPOFF = 4,
            SYN_XRAYWINDOW_ON = 6,
            SYN_XRAYWINDOW_OFF = 7,
        }

        /// <summary>
        /// Only 4, 6 and 10 are named, declared in the order 10, 4, 6. Any other int casts in
        /// without error and matches none of them.
        /// </summary>
        public enum UI_CALIBRATION_MODE
        {
            BELROREL_FCALEXP = 10,
            BELROREL_ACCEPT = 4,
            BELROREL_REJECTACCEPTED = 6,
        }
    }
}
