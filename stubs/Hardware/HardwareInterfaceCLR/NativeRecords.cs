// Stand-in for HardwareInterfaceCLR (X-ray generator and flat-panel detector interface): the
// message ids and the records the device writes to native memory for LParam. The layouts follow
// the console's HARDWAREMESSAGE records field by field (sequential, strings as ANSI pointers), so
// Marshal.PtrToStructure on the console side reads what Marshal.StructureToPtr writes here, on
// .NET and on Mono. It is a stand-in, not the device code.
using System;

namespace HardwareInterfaceCLR
{
    internal static class HWMessageId
    {
        public const int UI_CALIBRATION_MODE = 2049;
        public const int HW_SEQUENCE = 2124;
        public const int HW_NOTIFY = 2125;
        public const int PANEL_INFO = 2126;
        public const int PANEL_STATUS = 2127;
        public const int PANEL_ERROR = 2128;
        public const int GEN_PARAM = 2129;
        public const int SYN_SID = 2134;
        public const int SYN_PARAM = 2135;
        public const int SYN_GRID = 2140;
        public const int SYN_FILTER = 2142;
        public const int POST_DOSE_PARAM = 2144;
        public const int STITCH_PARAM = 2152;
        public const int DUAL_ENERGY = 2175;
    }

    internal struct PanelInfoRecord
    {
        public int nColumn;
        public int nRow;
        public int nBits;
        public float fDetectorTemperature;
        public float fDetectorElementPhysicalSize;
        public float fDetectorElementSpacing;
        public string sDetectorType;
        public string sDetectorID;
        public string sDetectorBinning;
        public string sLastCalibrationDateTime;
    }

    internal struct ImageInfoRecord
    {
        public int nimageType;
        public int nWidth;
        public int nHeight;
        public int nBits;
        public IntPtr pwData;
    }

    internal struct XRayWindowRecord
    {
        public int nCurrentXRayWindow;
        public int nMinXRayWindow;
        public int nMidXRayWindow;
        public int nMaxXRayWindow;
    }

    internal struct ExiRecord
    {
        public float nImageStandardEXI;
        public float nImageReferenceEXI;
    }

    internal struct CalibInfoRecord
    {
        public int nPanelIndex;
        public int nCalibrationIndex;
        public string strDetectorType;
    }

    internal struct DualEnergyRecord
    {
        public int nWS;
        public int nET;
        public int nFO;
        public int nAECFieldSel;
        public float fAECDensity;
        public float fKV;
        public float fMA;
        public float fMS;
        public float fMAS;
        public float fPostMS;
        public float fPostMAS;
        public float fDAP;
    }
}

namespace HardwareInterfaceCLR
{
    /// <summary>
    /// WParam sub-codes of the messages this device sends.
    /// </summary>
    internal static class HWSubCode
    {
        public const int SeqCommStatus = 0;
        public const int SeqHwReady = 1;
        public const int SeqBegin = 2;
        public const int SeqGenReady = 3;
        public const int SeqXRayWindowOn = 4;
        public const int SeqXRayOn = 5;
        public const int SeqXRayOff = 6;
        public const int SeqXRayWindowOff = 7;
        public const int SeqReadImage = 8;
        public const int SeqEnd = 9;
        public const int SeqShutdown = 14;

        public const int NotifyWarning = 0;
        public const int NotifyDeviceReset = 30;
        public const int NotifySelectWsBegin = 131;
        public const int NotifySelectWsIng = 132;
        public const int NotifySelectWsEnd = 133;

        public const int PanelInfoLevel = 0;
        public const int PanelData = 1;
        public const int PanelBattery = 2;
        public const int PanelLinkLevel = 3;
        public const int PanelXWindow = 4;
        public const int PanelExi = 15;
        public const int PanelTemperature = 25;
        public const int PanelCalibInfo = 24;

        public const int StatusReady = 1;
        public const int StatusWindowOn = 2;
        public const int StatusWindowOff = 3;
        public const int StatusReading = 4;
        public const int StatusPrepare = 5;
        public const int StatusImageReady = 8;

        public const int ErrorSuccess = 0;

        public const int GenMA = 1;
        public const int GenMS = 2;
        public const int GenMAS = 3;
        public const int GenST = 7;
        public const int GenWS = 9;
        public const int GenFO = 11;
        public const int GenET = 12;
        public const int GenHE = 21;
        public const int GenKV = 64;
        public const int GenDAP = 66;
        public const int GenGenHeat = 67;
        public const int GenAECDose = 68;
        public const int GenPatientSize = 80;

        public const int SynCollimator = 1;

        public const int PostKV = 0;
        public const int PostMA = 1;
        public const int PostMS = 2;
        public const int PostMAS = 3;
        public const int PostDAP = 4;

        public const int CalibrationExposed = 10;
        public const int CalibrationAccepted = 4;
        public const int CalibrationRejected = 6;

        public const int StitchStart = 9;
        public const int StitchExpReady = 13;
        public const int StitchExtraExpReady = 17;
        public const int StitchCancel = 19;
        public const int StitchTotalImage = 24;
        public const int StitchExit = 27;
        public const int StitchDirection = 28;
        public const int StitchHwStatus = 29;

        public const int DualSecondBegin = 2;
        public const int DualFirst = 3;
        public const int DualSecond = 4;
    }
}
