// Stand-in for HardwareInterfaceCLR, the maker's interface to the X-ray generator and the
// flat-panel detector. A simulated device on this machine: every HW_* command is recorded and
// answered (false while the device is not initialised), settings are kept and echoed back as the
// generator does, and an acquisition raises the device's message sequence with a generated image
// (HWInterface.Acquisition.cs). It is a stand-in, not the device code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace HardwareInterfaceCLR
{
    public partial class HWInterface
    {
        #region Limits

        private const float MinKV = 40f;
        private const float MaxKV = 150f;
        private const float MinMA = 10f;
        private const float MaxMA = 1000f;
        private const float MinMS = 1f;
        private const float MaxMS = 10000f;
        /// <summary>mA, ms, mAs and AEC dose move in steps of this factor (R10 series).</summary>
        private const float StepFactor = 1.25f;
        private const int MaxRecordedCommands = 1000;

        #endregion

        #region Fields

        private readonly object m_Lock = new object();
        private readonly List<string> m_Commands = new List<string>();

        private int m_WS;
        private int m_FO;
        private int m_ET;
        private int m_AECField;
        private int m_AECFilm;
        private int m_AECFilmSpeed;
        private float m_AECDensity;
        private float m_AECDose = 2.5f;
        private int m_PowerPercent = 100;
        private float m_KV = 70f;
        private float m_MA = 200f;
        private float m_MS = 50f;
        private float m_DAP;
        private int m_ExposureMode;
        private bool m_ExposureEnabled = true;
        private bool m_WorkMode;
        private bool m_Conventional;
        private bool m_CalibrationEntered;

        /// <summary>Source-image distance in cm.</summary>
        private int m_SID = 100;
        private int m_Filter;
        private uint m_FilterType;
        private int m_GridOn;
        private int m_GridSpeed;
        private float m_GridExpectTime;
        private int m_StandPos;
        private int m_BuckyRotate;
        /// <summary>Collimator field in mm.</summary>
        private float m_CollimatorWidth = 430f;
        private float m_CollimatorHeight = 430f;
        private int m_XWindowMode = 1;

        private BELROREL_PATIENT_CLR m_Patient;
        private List<BELROREL_PROCEDURE_VIEW_CLR> m_Views = new List<BELROREL_PROCEDURE_VIEW_CLR>();
        private string m_SelectedViewID;
        private string m_IconImage;
        private int m_ViewCount;
        private int m_OrganIndex;
        private string m_OrganName;
        private int m_OrganCode;
        private int m_OrganParam;
        private int m_PositionCode;
        private int m_VETDisplay;
        private int m_DRStatus;
        private int m_RFStatus;
        private int m_ExpoState;

        #endregion

        #region Record

        /// <summary>
        /// The commands received so far, oldest first, each as "name(arguments) -> true|false".
        /// </summary>
        public string[] GetCommandLog()
        {
            lock (m_Lock)
            {
                return m_Commands.ToArray();
            }
        }

        /// <summary>
        /// Records the command and runs it while the device is initialised; otherwise refuses it.
        /// </summary>
        private bool Run(string command, Func<bool> work, params object[] args)
        {
            lock (m_Lock)
            {
                bool done = IsConnected && work();
                Record(command, done, args);
                return done;
            }
        }

        private void Record(string command, bool done, object[] args)
        {
            string text = string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture)));
            m_Commands.Add(string.Format("{0}({1}) -> {2}", command, text, done ? "true" : "false"));
            if (m_Commands.Count > MaxRecordedCommands)
            {
                m_Commands.RemoveAt(0);
            }
        }

        private static bool Done()
        {
            return true;
        }

        private static float Limit(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        #endregion

        #region Init and exit

        public bool HW_Init()
        {
            lock (m_Lock)
            {
                if (!IsConnected)
                {
                    StartMessageThread();
                    PostDeviceState();
                    PostTechnique();
                    Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqHwReady, null);
                }
                Record("HW_Init", true, new object[0]);
                return true;
            }
        }

        public bool HW_Exit()
        {
            return Run("HW_Exit", () =>
            {
                StopMessageThread();
                return true;
            });
        }

        /// <summary>
        /// Shuts the control unit down: the device reports SHUTDOWN and stops sending.
        /// </summary>
        public bool HW_DROCExit(int mode)
        {
            return Run("HW_DROCExit", () =>
            {
                Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqShutdown, mode);
                StopMessageThread();
                return true;
            }, mode);
        }

        public bool HW_EchoGen()
        {
            return Run("HW_EchoGen", () =>
            {
                Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqCommStatus, 1);
                return true;
            });
        }

        public bool HW_ReSet(int nType)
        {
            return Run("HW_ReSet", () => Reset(true, true), nType);
        }

        public bool HW_ReSetGen(int nType)
        {
            return Run("HW_ReSetGen", () => Reset(true, false), nType);
        }

        public bool HW_ReSetPanel()
        {
            return Run("HW_ReSetPanel", () => Reset(false, true));
        }

        public bool HW_RecoverFromError(int nType)
        {
            return Run("HW_RecoverFromError", () =>
            {
                Post(HWMessageId.PANEL_ERROR, HWSubCode.ErrorSuccess, "Detector ready");
                return true;
            }, nType);
        }

        private bool Reset(bool generator, bool panel)
        {
            Post(HWMessageId.HW_NOTIFY, HWSubCode.NotifyDeviceReset, null);
            if (panel)
            {
                PostDeviceState();
            }
            if (generator)
            {
                PostTechnique();
            }
            return true;
        }

        #endregion

        #region Work modes

        public bool HW_BeginWorkMode()
        {
            return Run("HW_BeginWorkMode", () => m_WorkMode = true);
        }

        public bool HW_EndWorkMode()
        {
            return Run("HW_EndWorkMode", () =>
            {
                m_WorkMode = false;
                return true;
            });
        }

        public bool HW_EnterConventional()
        {
            return Run("HW_EnterConventional", () => m_Conventional = true);
        }

        public bool HW_ExitConventional()
        {
            return Run("HW_ExitConventional", () =>
            {
                m_Conventional = false;
                return true;
            });
        }

        public bool HW_ExpEnable()
        {
            return Run("HW_ExpEnable", () => m_ExposureEnabled = true);
        }

        public bool HW_ExpDisable()
        {
            return Run("HW_ExpDisable", () =>
            {
                m_ExposureEnabled = false;
                return true;
            });
        }

        public bool HW_SetExposureMode(int nExposureMode)
        {
            return Run("HW_SetExposureMode", () =>
            {
                m_ExposureMode = nExposureMode;
                return true;
            }, nExposureMode);
        }

        public bool HW_SetExpoState(int param)
        {
            return Run("HW_SetExpoState", () =>
            {
                m_ExpoState = param;
                return true;
            }, param);
        }

        public bool HW_SetDROCStatus(int nDRStatus, int nRFStatus)
        {
            return Run("HW_SetDROCStatus", () =>
            {
                m_DRStatus = nDRStatus;
                m_RFStatus = nRFStatus;
                return true;
            }, nDRStatus, nRFStatus);
        }

        public bool HW_VETDisplay(int nindex)
        {
            return Run("HW_VETDisplay", () =>
            {
                m_VETDisplay = nindex;
                return true;
            }, nindex);
        }

        #endregion

        #region Generator technique

        private float MAS
        {
            get { return m_MA * m_MS / 1000f; }
        }

        /// <summary>
        /// Sets mAs by the exposure time at the present tube current.
        /// </summary>
        private void SetMAS(float mas)
        {
            m_MS = Limit(mas * 1000f / m_MA, MinMS, MaxMS);
        }

        private void PostTechnique()
        {
            Post(HWMessageId.GEN_PARAM, HWSubCode.GenKV, m_KV);
            Post(HWMessageId.GEN_PARAM, HWSubCode.GenMA, m_MA);
            Post(HWMessageId.GEN_PARAM, HWSubCode.GenMS, m_MS);
            Post(HWMessageId.GEN_PARAM, HWSubCode.GenMAS, MAS);
        }

        private bool ChangeTechnique(Action change)
        {
            change();
            PostTechnique();
            return true;
        }

        public bool HW_SetAPR(int nWS, int nFO, int nET, int nAECFieldSel, int nAECFilmSel, float nAECDensity, float nKV, float fMA, float fMS, float fMAS)
        {
            return Run("HW_SetAPR", () =>
            {
                m_WS = nWS;
                m_FO = nFO;
                m_ET = nET;
                m_AECField = nAECFieldSel;
                m_AECFilm = nAECFilmSel;
                m_AECDensity = nAECDensity;
                m_KV = Limit(nKV, MinKV, MaxKV);
                if (fMA > 0f)
                {
                    m_MA = Limit(fMA, MinMA, MaxMA);
                }
                if (fMS > 0f)
                {
                    m_MS = Limit(fMS, MinMS, MaxMS);
                }
                else if (fMAS > 0f)
                {
                    SetMAS(fMAS);
                }
                Post(HWMessageId.GEN_PARAM, HWSubCode.GenWS, m_WS);
                Post(HWMessageId.GEN_PARAM, HWSubCode.GenFO, m_FO);
                Post(HWMessageId.GEN_PARAM, HWSubCode.GenET, m_ET);
                PostTechnique();
                return true;
            }, nWS, nFO, nET, nAECFieldSel, nAECFilmSel, nAECDensity, nKV, fMA, fMS, fMAS);
        }

        public bool HW_SetKV(float nKV)
        {
            return Run("HW_SetKV", () => ChangeTechnique(() => m_KV = Limit(nKV, MinKV, MaxKV)), nKV);
        }

        public bool HW_SetMA(float fMA)
        {
            return Run("HW_SetMA", () => ChangeTechnique(() => m_MA = Limit(fMA, MinMA, MaxMA)), fMA);
        }

        public bool HW_SetMS(float fMS)
        {
            return Run("HW_SetMS", () => ChangeTechnique(() => m_MS = Limit(fMS, MinMS, MaxMS)), fMS);
        }

        public bool HW_SetMAS(float fMAS)
        {
            return Run("HW_SetMAS", () => ChangeTechnique(() => SetMAS(fMAS)), fMAS);
        }

        public bool HW_INCKV()
        {
            return Run("HW_INCKV", () => ChangeTechnique(() => m_KV = Limit(m_KV + 1f, MinKV, MaxKV)));
        }

        public bool HW_DECKV()
        {
            return Run("HW_DECKV", () => ChangeTechnique(() => m_KV = Limit(m_KV - 1f, MinKV, MaxKV)));
        }

        /// <summary>The large kV step.</summary>
        public bool HW_INCKVL()
        {
            return Run("HW_INCKVL", () => ChangeTechnique(() => m_KV = Limit(m_KV + 10f, MinKV, MaxKV)));
        }

        public bool HW_DECKVL()
        {
            return Run("HW_DECKVL", () => ChangeTechnique(() => m_KV = Limit(m_KV - 10f, MinKV, MaxKV)));
        }

        public bool HW_INCMA()
        {
            return Run("HW_INCMA", () => ChangeTechnique(() => m_MA = Limit(m_MA * StepFactor, MinMA, MaxMA)));
        }

        public bool HW_DECMA()
        {
            return Run("HW_DECMA", () => ChangeTechnique(() => m_MA = Limit(m_MA / StepFactor, MinMA, MaxMA)));
        }

        public bool HW_INCMS()
        {
            return Run("HW_INCMS", () => ChangeTechnique(() => m_MS = Limit(m_MS * StepFactor, MinMS, MaxMS)));
        }

        public bool HW_DECMS()
        {
            return Run("HW_DECMS", () => ChangeTechnique(() => m_MS = Limit(m_MS / StepFactor, MinMS, MaxMS)));
        }

        public bool HW_INCMAS()
        {
            return Run("HW_INCMAS", () => ChangeTechnique(() => SetMAS(MAS * StepFactor)));
        }

        public bool HW_DECMAS()
        {
            return Run("HW_DECMAS", () => ChangeTechnique(() => SetMAS(MAS / StepFactor)));
        }

        public bool HW_SetFocusSel(int nFO)
        {
            return Run("HW_SetFocusSel", () =>
            {
                m_FO = nFO;
                Post(HWMessageId.GEN_PARAM, HWSubCode.GenFO, m_FO);
                return true;
            }, nFO);
        }

        public bool HW_SetTechMode(int nET)
        {
            return Run("HW_SetTechMode", () =>
            {
                m_ET = nET;
                Post(HWMessageId.GEN_PARAM, HWSubCode.GenET, m_ET);
                return true;
            }, nET);
        }

        public bool HW_SetAECField(int nAECFieldSel)
        {
            return Run("HW_SetAECField", () =>
            {
                m_AECField = nAECFieldSel;
                return true;
            }, nAECFieldSel);
        }

        public bool HW_SetAECDensity(float nAECDensity)
        {
            return Run("HW_SetAECDensity", () =>
            {
                m_AECDensity = nAECDensity;
                return true;
            }, nAECDensity);
        }

        public bool HW_INCAECDensity()
        {
            return Run("HW_INCAECDensity", () =>
            {
                m_AECDensity += 1f;
                return true;
            });
        }

        public bool HW_DECAECDensity()
        {
            return Run("HW_DECAECDensity", () =>
            {
                m_AECDensity -= 1f;
                return true;
            });
        }

        public bool HW_SetAECFilmSpeed(int filmSpeed)
        {
            return Run("HW_SetAECFilmSpeed", () =>
            {
                m_AECFilmSpeed = filmSpeed;
                return true;
            }, filmSpeed);
        }

        public bool HW_INCAECDose()
        {
            return Run("HW_INCAECDose", () => ChangeAECDose(StepFactor));
        }

        public bool HW_DECAECDose()
        {
            return Run("HW_DECAECDose", () => ChangeAECDose(1f / StepFactor));
        }

        private bool ChangeAECDose(float factor)
        {
            m_AECDose *= factor;
            Post(HWMessageId.GEN_PARAM, HWSubCode.GenAECDose, m_AECDose);
            return true;
        }

        public bool HW_INCPowerPercentage()
        {
            return Run("HW_INCPowerPercentage", () =>
            {
                m_PowerPercent = Math.Min(100, m_PowerPercent + 10);
                return true;
            });
        }

        public bool HW_DECPowerPercentage()
        {
            return Run("HW_DECPowerPercentage", () =>
            {
                m_PowerPercent = Math.Max(10, m_PowerPercent - 10);
                return true;
            });
        }

        public bool HW_ClearDAP()
        {
            return Run("HW_ClearDAP", () =>
            {
                m_DAP = 0f;
                Post(HWMessageId.GEN_PARAM, HWSubCode.GenDAP, m_DAP);
                return true;
            });
        }

        /// <summary>Reports the tube heat in heat units.</summary>
        public bool HW_GetHE()
        {
            return Run("HW_GetHE", () =>
            {
                Post(HWMessageId.GEN_PARAM, HWSubCode.GenHE, TubeHeat());
                return true;
            });
        }

        /// <summary>Reports the generator state: 1 while an acquisition runs, else 0.</summary>
        public bool HW_GetST()
        {
            return Run("HW_GetST", () =>
            {
                Post(HWMessageId.GEN_PARAM, HWSubCode.GenST, m_Acquiring ? 1 : 0);
                return true;
            });
        }

        #endregion

        #region Workstation and positioner

        public bool HW_SeleteWS(int nWS)
        {
            return Run("HW_SeleteWS", () =>
            {
                Post(HWMessageId.HW_NOTIFY, HWSubCode.NotifySelectWsBegin, nWS);
                Post(HWMessageId.HW_NOTIFY, HWSubCode.NotifySelectWsIng, nWS);
                m_WS = nWS;
                Post(HWMessageId.GEN_PARAM, HWSubCode.GenWS, m_WS);
                Post(HWMessageId.HW_NOTIFY, HWSubCode.NotifySelectWsEnd, nWS);
                return true;
            }, nWS);
        }

        public bool HW_SetGenWorkStation(int nWS)
        {
            return Run("HW_SetGenWorkStation", () =>
            {
                m_WS = nWS;
                Post(HWMessageId.GEN_PARAM, HWSubCode.GenWS, m_WS);
                return true;
            }, nWS);
        }

        public bool HW_SetSID(int nSID)
        {
            return Run("HW_SetSID", () =>
            {
                m_SID = nSID;
                Post(HWMessageId.SYN_SID, m_SID, null);
                return true;
            }, nSID);
        }

        public bool HW_SetFilter(int nFilter)
        {
            return Run("HW_SetFilter", () =>
            {
                m_Filter = nFilter;
                Post(HWMessageId.SYN_FILTER, m_Filter, null);
                return true;
            }, nFilter);
        }

        public bool HW_GetFilter()
        {
            return Run("HW_GetFilter", () =>
            {
                Post(HWMessageId.SYN_FILTER, m_Filter, null);
                return true;
            });
        }

        public bool HW_SetFilterType(uint nFilterType)
        {
            return Run("HW_SetFilterType", () =>
            {
                m_FilterType = nFilterType;
                return true;
            }, nFilterType);
        }

        /// <summary>Grid on reports SYN_GRID_PRESENT (1), off SYN_GRID_ABSENT (0).</summary>
        public bool HW_SetGrid(int nGridOn, int nGridSpeed, float fExpectTime)
        {
            return Run("HW_SetGrid", () =>
            {
                m_GridOn = nGridOn;
                m_GridSpeed = nGridSpeed;
                m_GridExpectTime = fExpectTime;
                Post(HWMessageId.SYN_GRID, nGridOn != 0 ? 1 : 0, null);
                return true;
            }, nGridOn, nGridSpeed, fExpectTime);
        }

        public bool HW_SetCollimator(float fWidth, float fHeight)
        {
            return Run("HW_SetCollimator", () =>
            {
                m_CollimatorWidth = fWidth;
                m_CollimatorHeight = fHeight;
                PostCollimator();
                return true;
            }, fWidth, fHeight);
        }

        public bool HW_GetCollimator()
        {
            return Run("HW_GetCollimator", () =>
            {
                PostCollimator();
                return true;
            });
        }

        /// <summary>"height,width,0" in mm with one decimal; the trailing 0 marks the collimator.</summary>
        private void PostCollimator()
        {
            string text = string.Format(CultureInfo.InvariantCulture, "{0:0.0},{1:0.0},0", m_CollimatorHeight, m_CollimatorWidth);
            Post(HWMessageId.SYN_PARAM, HWSubCode.SynCollimator, text);
        }

        public bool HW_TurnOnCollimatorLight()
        {
            return Run("HW_TurnOnCollimatorLight", Done);
        }

        public bool HW_SetStandPos(int nPos)
        {
            return Run("HW_SetStandPos", () =>
            {
                m_StandPos = nPos;
                return true;
            }, nPos);
        }

        public bool HW_GetStandPos()
        {
            return Run("HW_GetStandPos", Done);
        }

        public bool HW_SetBuckyRotate(int nRotate)
        {
            return Run("HW_SetBuckyRotate", () =>
            {
                m_BuckyRotate = nRotate;
                return true;
            }, nRotate);
        }

        public bool HW_SetXWindowMode(int nMode)
        {
            return Run("HW_SetXWindowMode", () =>
            {
                m_XWindowMode = nMode;
                Post(HWMessageId.PANEL_INFO, HWSubCode.PanelXWindow, XRayWindow());
                return true;
            }, nMode);
        }

        #endregion

        #region Patient and views

        public bool HW_SetPatientInfo(BELROREL_PATIENT_CLR patient)
        {
            return Run("HW_SetPatientInfo", () =>
            {
                int size = PatientSizeCode();
                m_Patient = patient;
                if (PatientSizeCode() != size)
                {
                    Post(HWMessageId.GEN_PARAM, HWSubCode.GenPatientSize, PatientSizeCode());
                }
                return true;
            }, patient == null ? "" : patient.strPatientID);
        }

        /// <summary>
        /// The device's body-size code: LARGE 4, MEDIUM 3, SMALL 2, PAEDIATRIC 1; MEDIUM when unknown.
        /// </summary>
        private int PatientSizeCode()
        {
            string size = m_Patient == null || m_Patient.strPatientSize == null ? "" : m_Patient.strPatientSize.Trim().ToUpperInvariant();
            switch (size)
            {
                case "LARGE":
                    return 4;
                case "SMALL":
                    return 2;
                case "PAEDIATRIC":
                    return 1;
                default:
                    return 3;
            }
        }

        public bool HW_SetViewInfo(List<BELROREL_PROCEDURE_VIEW_CLR> views)
        {
            return Run("HW_SetViewInfo", () =>
            {
                m_Views = new List<BELROREL_PROCEDURE_VIEW_CLR>(views);
                return true;
            }, views.Count);
        }

        /// <summary>organName is a NUL-terminated string in the system's default code page.</summary>
        public unsafe bool HW_SetViewInfo(int nCount, int nOrganIndex, sbyte* organName)
        {
            string name = "";
            if (organName != null)
            {
                int length = 0;
                while (organName[length] != 0)
                {
                    length++;
                }
                byte[] bytes = new byte[length];
                for (int i = 0; i < length; i++)
                {
                    bytes[i] = (byte)organName[i];
                }
                name = Encoding.Default.GetString(bytes);
            }
            return Run("HW_SetViewInfo", () =>
            {
                m_ViewCount = nCount;
                m_OrganIndex = nOrganIndex;
                m_OrganName = name;
                return true;
            }, nCount, nOrganIndex, name);
        }

        /// <summary>Selects one of the views last set; an unknown UID is refused.</summary>
        public bool HW_SetSelectViewID(string sopInstanceUid)
        {
            return Run("HW_SetSelectViewID", () =>
            {
                if (!m_Views.Any(v => v.strSopInstanceUID == sopInstanceUid))
                {
                    return false;
                }
                m_SelectedViewID = sopInstanceUid;
                return true;
            }, sopInstanceUid);
        }

        public bool HW_SetIconImage(string iconFileName)
        {
            return Run("HW_SetIconImage", () =>
            {
                m_IconImage = iconFileName;
                return !string.IsNullOrEmpty(iconFileName);
            }, iconFileName);
        }

        public bool HW_SelectPP(int nPosCode)
        {
            return Run("HW_SelectPP", () =>
            {
                m_PositionCode = nPosCode;
                return true;
            }, nPosCode);
        }

        public bool SelectOrgID(int nCode, int nParam)
        {
            return Run("SelectOrgID", () =>
            {
                m_OrganCode = nCode;
                m_OrganParam = nParam;
                return true;
            }, nCode, nParam);
        }

        #endregion
    }
}
