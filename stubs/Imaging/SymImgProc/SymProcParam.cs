// Stand-in for the SymImgProc image-processing library ("Symphony" processing parameters). It is
// not the vendor's code: only the parameter records that ImageProcControl hands to its callers.
using Belrorel.Library.CommonLib;

namespace SymImgProc
{
    /// <summary>
    /// The tuning values of one processing run. No instance Clone: the callers copy it with their
    /// own extension method.
    /// </summary>
    public class SynphonyParam
    {
        /// <summary>0 = LUT (ESA), 1 = Symphony.</summary>
        public int m_nImageProcMode;
        public int m_nCurveType = 1;
        /// <summary>1..20; higher narrows the window.</summary>
        public int m_nContrast = 10;
        /// <summary>1..20; higher widens the window.</summary>
        public int m_nLatitude = 10;
        public int m_nDetail = 10;
        public int m_nNoiseMode = 10;
        public int m_nBoneLevel;
        public int m_nNoiseLevel;
        /// <summary>Shifts of the low and high window edge in percent of the used value range.</summary>
        public int m_nEsaLShift;
        public int m_nEsaRShift;
        public int m_nSymLShift;
        public int m_nSymRShift;
    }

    /// <summary>
    /// The image and view a processing run works on, and its tuning values (synP).
    /// </summary>
    public class SymProcParam
    {
        public bool bMool;
        public ILogger logger;
        public int nBits;
        public int nCenterPosX;
        public int nCenterPosY;
        public int nHeight;
        public int nWidth;
        public int nMax;
        public int nMin;
        /// <summary>The shutter found or set on the image: left, top, right, bottom.</summary>
        public int[] rtAutoDetectShutter = new int[4];
        public string strBodyPart = string.Empty;
        public string strBodySize = "MEDIUM";
        public string strCurrentPath = string.Empty;
        public string strManufacturer = string.Empty;
        public string strModality = "DX";
        public string strPanelType = string.Empty;
        public string strParam = string.Empty;
        public string strPramFilename = string.Empty;
        public string strViewID = string.Empty;
        public SynphonyParam synP = new SynphonyParam();
    }
}
