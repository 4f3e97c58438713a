/*
 * Adds a Clone extension that builds a new SymImgProc.SymProcParam from an existing one by
 * assigning each listed member. It also builds a fresh SynphonyParam for synP from the source's
 * synP values, so the copy does not hold the source's nested settings object.
 */
using Belrorel.Library.DataModel;
using PureMVC.Patterns;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;

namespace Belrorel.Library.MVC.UI {
    public static class SymProcParamEx
    {
        /// <summary>
        /// Members are copied one by one, so any member of SymProcParam or SynphonyParam not named
        /// in the initializer keeps its default value in the copy; a newly added member must also
        /// be listed here.
        /// </summary>
        public static SymImgProc.SymProcParam Clone(this SymImgProc.SymProcParam procParam)
        {
            // Top-level members are assigned directly, so any member of reference type is shared
            // between the source and the copy; only synP is rebuilt with new.
            SymImgProc.SymProcParam ProcessParam = new SymImgProc.SymProcParam()
                {
                    bMool = procParam.bMool,
                    logger = procParam.logger,
                    nBits = procParam.nBits,
                    nCenterPosX = procParam.nCenterPosX,
                    nCenterPosY = procParam.nCenterPosY,
                    nHeight = procParam.nHeight,
                    nMax = procParam.nMax,
                    nMin = procParam.nMin,
                    nWidth = procParam.nWidth,
                    rtAutoDetectShutter = procParam.rtAutoDetectShutter,
                    strBodyPart = procParam.strBodyPart,
                    strBodySize = procParam.strBodySize,
                    strCurrentPath = procParam.strCurrentPath,
                    strManufacturer = procParam.strManufacturer,
                    strModality = procParam.strModality,
                    strPanelType = procParam.strPanelType,
                    strParam = procParam.strParam,
                    strPramFilename = procParam.strPramFilename,
                    strViewID = procParam.strViewID,
                    synP = new SymImgProc.SynphonyParam()
                    {
                        m_nBoneLevel = procParam.synP.m_nBoneLevel,
                        m_nContrast = procParam.synP.m_nContrast,
                        m_nCurveType = procParam.synP.m_nCurveType,
                        m_nDetail = procParam.synP.m_nDetail,
                        m_nEsaLShift = procParam.synP.m_nEsaLShift,
                        m_nEsaRShift = procParam.synP.m_nEsaRShift,
                        m_nImageProcMode = procParam.synP.m_nImageProcMode,
                        m_nLatitude = procParam.synP.m_nLatitude,
                        m_nNoiseLevel = procParam.synP.m_nNoiseLevel,
                        m_nNoiseMode = procParam.synP.m_nNoiseMode,
                        m_nSymLShift = procParam.synP.m_nSymLShift,
                        m_nSymRShift = procParam.synP.m_nSymRShift
                    }
                };
            return ProcessParam;
        }
    }
}
