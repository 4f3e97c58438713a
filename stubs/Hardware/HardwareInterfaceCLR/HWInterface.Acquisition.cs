// Stand-in for HardwareInterfaceCLR (X-ray generator and flat-panel detector interface): the
// simulated acquisition. HW_BeginAcquireImage makes the image at once (from
// DemoImage/demoimage.raw beside the program when that file has the panel's size, else a
// generated gradient whose level follows the exposure) and raises the exposure's message
// sequence on the device thread. Calibration, stitching and dual energy run the same sequence
// with their own messages. It is a stand-in, not the device code.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace HardwareInterfaceCLR
{
    public partial class HWInterface
    {
        #region Panel

        private const int PanelColumns = 1024;
        private const int PanelRows = 1024;
        private const int PanelBits = 14;
        /// <summary>Pixel pitch in mm: 1024 pixels cover 43 cm.</summary>
        private const float PixelPitch = 0.42f;
        private const string DetectorType = "SIM4343";
        private const string DetectorID = "SIM4343-0001";
        /// <summary>
        /// Every status message reports this fixed 30 °C, where a real detector reports the
        /// temperature it measures.
        /// </summary>
        private const float DetectorTemperature = 30f;
        /// <summary>Target exposure index of the panel (IEC 62494).</summary>
        private const float ReferenceEXI = 400f;
        /// <summary>Image types: raw 0, hot 1, offset 2, gain 3, defect 4.</summary>
        private const int ImageTypeRaw = 0;
        private const int ImageTypeGain = 3;
        private const int ImageTypeDefect = 4;
        /// <summary>Pause between the steps of a sequence, in ms.</summary>
        private const int StepPause = 20;
        private const int MaxXRayOnPause = 500;
        private const float TubeCoolingPerSecond = 500f;
        /// <summary>Heat units of the tube per kV·mAs (constant-potential output).</summary>
        private const float TubeHeatFactor = 1.35f;
        /// <summary>The detector's link level in percent: whole, the console is on this machine.</summary>
        private const int LinkLevel = 100;

        private static readonly int[] XRayWindows = { 1000, 3000, 6000 };

        private bool m_Acquiring;
        private DateTime? m_LastCalibration;
        private ImageInfoRecord? m_LastImage;
        private float[] m_LastPostDose;
        private float m_TubeHeat;
        /// <summary>Detector battery in percent; each image read out takes one.</summary>
        private int m_Battery = 100;
        private DateTime m_TubeHeatTime = DateTime.Now;

        private string m_CalibrationMode;
        private int m_CalibrationStep;
        private bool m_CalibrationPending;

        private bool m_StitchMode;
        private int m_StitchTotal;
        private int m_StitchIndex;
        private int m_StitchDirection;

        private bool m_DualEnergyMode;
        private float[] m_DualEnergy;

        #endregion

        #region Acquisition

        /// <summary>
        /// Starts one acquisition. Refused while another runs or while exposure is disabled.
        /// </summary>
        public bool HW_BeginAcquireImage()
        {
            return Run("HW_BeginAcquireImage", () =>
            {
                if (m_Acquiring || !m_ExposureEnabled)
                {
                    if (!m_ExposureEnabled)
                    {
                        Post(HWMessageId.HW_NOTIFY, HWSubCode.NotifyWarning, "Exposure disabled");
                    }
                    return false;
                }
                m_Acquiring = true;
                ushort[] demo = ReadDemoImage();
                PostDeviceState();
                if (m_DualEnergyMode && m_DualEnergy != null && m_CalibrationMode == null)
                {
                    float[] first = { m_DualEnergy[0], m_DualEnergy[1], m_DualEnergy[2] };
                    float[] second = { m_DualEnergy[3], m_DualEnergy[4], m_DualEnergy[5] };
                    Expose(first, demo, HWSubCode.DualFirst);
                    Post(HWMessageId.DUAL_ENERGY, HWSubCode.DualSecondBegin, null);
                    Expose(second, demo, HWSubCode.DualSecond);
                }
                else
                {
                    Expose(new float[] { m_KV, m_MA, m_MS }, demo);
                }
                if (m_CalibrationMode != null)
                {
                    m_CalibrationPending = true;
                    Post(HWMessageId.UI_CALIBRATION_MODE, HWSubCode.CalibrationExposed, null);
                }
                if (m_StitchMode && m_StitchTotal > 0)
                {
                    m_StitchIndex++;
                    if (m_StitchIndex < m_StitchTotal)
                    {
                        Post(HWMessageId.STITCH_PARAM, HWSubCode.StitchExpReady, m_StitchIndex + 1);
                    }
                }
                Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqEnd, 0);
                Enqueue(() =>
                {
                    lock (m_Lock)
                    {
                        m_Acquiring = false;
                    }
                });
                return true;
            });
        }

        /// <summary>
        /// Queues one exposure with kV, mA and ms from technique; returns its post values
        /// kV, mA, ms, mAs, DAP. A shot of a dual-energy pair reports its parameters
        /// (dualEnergySubCode) before its image, which the console records with them.
        /// </summary>
        private float[] Expose(float[] technique, ushort[] demo, int dualEnergySubCode = -1)
        {
            float kv = technique[0];
            float ma = technique[1];
            float ms = technique[2];
            if (m_CalibrationMode != null)
            {
                float[] step = CalibrationTechnique(m_CalibrationStep);
                kv = step[0];
                ma = step[1];
                ms = step[2];
            }
            float mas = ma * ms / 1000f;
            // Air kerma in µGy: 100 µGy per mAs at 80 kV and 1 m, growing with kV², falling
            // with the square of the distance; DAP in µGy·m² over the collimated field.
            float kerma = 100f * mas * (kv / 80f) * (kv / 80f) * (100f / m_SID) * (100f / m_SID);
            float dap = kerma * (m_CollimatorWidth / 1000f) * (m_CollimatorHeight / 1000f);
            float exi = kerma;
            m_DAP += dap;
            AddTubeHeat(kv * mas * TubeHeatFactor);
            m_Battery = Math.Max(0, m_Battery - 1);

            Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqBegin, null);
            Post(HWMessageId.PANEL_STATUS, HWSubCode.StatusPrepare, null);
            Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqGenReady, null);
            Post(HWMessageId.PANEL_INFO, HWSubCode.PanelXWindow, XRayWindow());
            Post(HWMessageId.PANEL_STATUS, HWSubCode.StatusReady, XRayWindow().nCurrentXRayWindow);
            Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqXRayWindowOn, null);
            Post(HWMessageId.PANEL_STATUS, HWSubCode.StatusWindowOn, null);
            Pause(StepPause);
            Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqXRayOn, null);
            // The X-ray on phase lasts the exposure time only up to 500 ms, where a real exposure
            // lasts its full time: a 1000 ms technique pauses 500 ms here, a 40 ms one pauses 40
            // ms.
            Pause(Math.Min(MaxXRayOnPause, (int)ms));
            Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqXRayOff, null);
            Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqXRayWindowOff, null);
            Post(HWMessageId.PANEL_STATUS, HWSubCode.StatusWindowOff, null);
            Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqReadImage, null);
            Post(HWMessageId.PANEL_STATUS, HWSubCode.StatusReading, null);
            Pause(StepPause);
            if (m_CalibrationMode != null)
            {
                CalibInfoRecord calib = new CalibInfoRecord { nPanelIndex = 1, nCalibrationIndex = m_CalibrationStep, strDetectorType = DetectorType };
                Post(HWMessageId.PANEL_INFO, HWSubCode.PanelCalibInfo, calib);
            }
            Post(HWMessageId.PANEL_INFO, HWSubCode.PanelExi, new ExiRecord { nImageStandardEXI = exi, nImageReferenceEXI = ReferenceEXI });
            ImageInfoRecord image = new ImageInfoRecord
            {
                nimageType = m_CalibrationMode == null ? ImageTypeRaw : CalibrationImageType(),
                nWidth = PanelColumns,
                nHeight = PanelRows,
                nBits = PanelBits,
                pwData = KeepImage(demo ?? GradientImage(exi))
            };
            m_LastImage = image;
            m_LastPostDose = new float[] { kv, ma, ms, mas, dap };
            if (dualEnergySubCode >= 0)
            {
                Post(HWMessageId.DUAL_ENERGY, dualEnergySubCode, DualEnergyParameter(m_LastPostDose));
            }
            // The dose meter's reading is there at X-ray off, before the image is read out.
            Post(HWMessageId.GEN_PARAM, HWSubCode.GenDAP, m_DAP);
            PostImage(image);
            PostImageField();
            PostPostDose();
            PostStatus();
            return m_LastPostDose;
        }

        private void PostImage(ImageInfoRecord image)
        {
            Post(HWMessageId.PANEL_INFO, HWSubCode.PanelData, image);
            Post(HWMessageId.PANEL_STATUS, HWSubCode.StatusImageReady, null);
        }

        private void PostPostDose()
        {
            Post(HWMessageId.POST_DOSE_PARAM, HWSubCode.PostKV, m_LastPostDose[0]);
            Post(HWMessageId.POST_DOSE_PARAM, HWSubCode.PostMA, m_LastPostDose[1]);
            Post(HWMessageId.POST_DOSE_PARAM, HWSubCode.PostMS, m_LastPostDose[2]);
            Post(HWMessageId.POST_DOSE_PARAM, HWSubCode.PostMAS, m_LastPostDose[3]);
            Post(HWMessageId.POST_DOSE_PARAM, HWSubCode.PostDAP, m_LastPostDose[4]);
        }

        /// <summary>
        /// Communication up, panel information, the selected workstation and the status.
        /// </summary>
        private void PostDeviceState()
        {
            Post(HWMessageId.HW_SEQUENCE, HWSubCode.SeqCommStatus, 1);
            Post(HWMessageId.PANEL_INFO, HWSubCode.PanelInfoLevel, PanelInfo());
            Post(HWMessageId.GEN_PARAM, HWSubCode.GenWS, m_WS);
            PostStatus();
        }

        /// <summary>
        /// The heat of the tube and of the generator (the energy it gave, kV·mAs, cooling alike),
        /// the detector's battery, link and temperature.
        /// </summary>
        private void PostStatus()
        {
            int tubeHeat = TubeHeat();
            Post(HWMessageId.GEN_PARAM, HWSubCode.GenHE, tubeHeat);
            Post(HWMessageId.GEN_PARAM, HWSubCode.GenGenHeat, (int)(tubeHeat / TubeHeatFactor));
            Post(HWMessageId.PANEL_INFO, HWSubCode.PanelBattery, m_Battery);
            Post(HWMessageId.PANEL_INFO, HWSubCode.PanelLinkLevel, LinkLevel);
            Post(HWMessageId.PANEL_INFO, HWSubCode.PanelTemperature, DetectorTemperature);
        }

        private PanelInfoRecord PanelInfo()
        {
            return new PanelInfoRecord
            {
                nColumn = PanelColumns,
                nRow = PanelRows,
                nBits = PanelBits,
                fDetectorTemperature = DetectorTemperature,
                fDetectorElementPhysicalSize = PixelPitch,
                fDetectorElementSpacing = PixelPitch,
                sDetectorType = DetectorType,
                sDetectorID = DetectorID,
                sDetectorBinning = "1x1",
                // ISO 8601, which Convert.ToDateTime reads in every culture; empty before the
                // first completed calibration.
                sLastCalibrationDateTime = m_LastCalibration.HasValue ? m_LastCalibration.Value.ToString("s", CultureInfo.InvariantCulture) : ""
            };
        }

        /// <summary>Windows in ms; mode 0 the shortest, 2 the longest, others the middle one.</summary>
        private XRayWindowRecord XRayWindow()
        {
            int mode = m_XWindowMode >= 0 && m_XWindowMode < XRayWindows.Length ? m_XWindowMode : 1;
            return new XRayWindowRecord
            {
                nCurrentXRayWindow = XRayWindows[mode],
                nMinXRayWindow = XRayWindows[0],
                nMidXRayWindow = XRayWindows[1],
                nMaxXRayWindow = XRayWindows[2]
            };
        }

        /// <summary>
        /// A diagonal gradient from 0 to a top level that follows the exposure index (full scale
        /// at twice the target index).
        /// </summary>
        private static ushort[] GradientImage(float exi)
        {
            int fullScale = (1 << PanelBits) - 1;
            double top = fullScale * Math.Max(0.05, Math.Min(1.0, exi / (2.0 * ReferenceEXI)));
            ushort[] pixels = new ushort[PanelColumns * PanelRows];
            double span = PanelColumns + PanelRows - 2;
            for (int y = 0; y < PanelRows; y++)
            {
                for (int x = 0; x < PanelColumns; x++)
                {
                    pixels[y * PanelColumns + x] = (ushort)(top * (x + y) / span);
                }
            }
            return pixels;
        }

        /// <summary>
        /// The demo raw image (16-bit little endian, panel size) the console places beside the
        /// program, or null. Read at once, since the console swaps that file right after the call.
        /// </summary>
        private static ushort[] ReadDemoImage()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DemoImage", "demoimage.raw");
            if (!File.Exists(path) || new FileInfo(path).Length != PanelColumns * PanelRows * 2)
            {
                return null;
            }
            byte[] bytes = File.ReadAllBytes(path);
            ushort[] pixels = new ushort[PanelColumns * PanelRows];
            Buffer.BlockCopy(bytes, 0, pixels, 0, bytes.Length);
            return pixels;
        }

        private void AddTubeHeat(float heatUnits)
        {
            TubeHeat();
            m_TubeHeat += heatUnits;
        }

        /// <summary>Tube heat in heat units, after the cooling since the last look.</summary>
        private int TubeHeat()
        {
            DateTime now = DateTime.Now;
            m_TubeHeat = Math.Max(0f, m_TubeHeat - (float)(now - m_TubeHeatTime).TotalSeconds * TubeCoolingPerSecond);
            m_TubeHeatTime = now;
            return (int)m_TubeHeat;
        }

        public bool HW_GetPostDose()
        {
            return Run("HW_GetPostDose", () =>
            {
                if (m_LastPostDose == null)
                {
                    return false;
                }
                PostPostDose();
                return true;
            });
        }

        /// <summary>Sends the last image again.</summary>
        public bool HW_GetLastAcquisitionData()
        {
            return Run("HW_GetLastAcquisitionData", () =>
            {
                if (!m_LastImage.HasValue)
                {
                    return false;
                }
                PostImage(m_LastImage.Value);
                return true;
            });
        }

        public bool HW_RecoverLastImage(int value)
        {
            return Run("HW_RecoverLastImage", () =>
            {
                if (!m_LastImage.HasValue)
                {
                    return false;
                }
                PostImage(m_LastImage.Value);
                return true;
            }, value);
        }

        #endregion

        #region Calibration

        private static readonly string[] CalibrationModes = { "GAIN", "DEFECT" };

        /// <summary>kV, mA, ms of each step: four gain doses, two defect doses.</summary>
        private float[] CalibrationTechnique(int step)
        {
            if (m_CalibrationMode == "GAIN")
            {
                return new float[] { 70f, 100f, 10f * (1 << step) };
            }
            return new float[] { 70f, 100f, step == 0 ? 10f : 80f };
        }

        private int CalibrationStepCount()
        {
            return m_CalibrationMode == "GAIN" ? 4 : 2;
        }

        private int CalibrationImageType()
        {
            return m_CalibrationMode == "GAIN" ? ImageTypeGain : ImageTypeDefect;
        }

        public bool HW_EnterCalibration()
        {
            return Run("HW_EnterCalibration", () => m_CalibrationEntered = true);
        }

        public bool HW_ExitCalibration()
        {
            return Run("HW_ExitCalibration", () =>
            {
                m_CalibrationEntered = false;
                m_CalibrationMode = null;
                return true;
            });
        }

        /// <summary>The modes this panel offers, separated by ';'.</summary>
        public bool HW_LoadCalibrationModes(StringBuilder Calibrationmodes)
        {
            return Run("HW_LoadCalibrationModes", () =>
            {
                Calibrationmodes.Append(string.Join(";", CalibrationModes));
                return true;
            });
        }

        public bool HW_BeginCalibration(string Calibrationmode)
        {
            return Run("HW_BeginCalibration", () =>
            {
                string mode = Calibrationmode == null ? null : Calibrationmode.Trim().ToUpperInvariant();
                if (Array.IndexOf(CalibrationModes, mode) < 0)
                {
                    return false;
                }
                m_CalibrationMode = mode;
                m_CalibrationStep = 0;
                m_CalibrationPending = false;
                return true;
            }, Calibrationmode);
        }

        /// <summary>
        /// Writes the text of the next step and answers true; when every step is done, writes the
        /// closing text and answers false.
        /// </summary>
        public bool HW_GetCalibrationStep(StringBuilder strDisplay)
        {
            return Run("HW_GetCalibrationStep", () =>
            {
                if (m_CalibrationMode == null)
                {
                    return false;
                }
                int count = CalibrationStepCount();
                if (m_CalibrationStep >= count)
                {
                    strDisplay.AppendFormat(CultureInfo.InvariantCulture, "{0} calibration: all {1} exposures done", m_CalibrationMode, count);
                    return false;
                }
                float[] technique = CalibrationTechnique(m_CalibrationStep);
                strDisplay.AppendFormat(CultureInfo.InvariantCulture, "{0} calibration {1}/{2}: expose at {3} kV, {4} mA, {5} ms",
                    m_CalibrationMode, m_CalibrationStep + 1, count, technique[0], technique[1], technique[2]);
                return true;
            });
        }

        public bool HW_ConfirmCalExposure()
        {
            return Run("HW_ConfirmCalExposure", () =>
            {
                if (!m_CalibrationPending)
                {
                    return false;
                }
                m_CalibrationPending = false;
                m_CalibrationStep++;
                Post(HWMessageId.UI_CALIBRATION_MODE, HWSubCode.CalibrationAccepted, null);
                return true;
            });
        }

        public bool HW_RejectCalExposure()
        {
            return Run("HW_RejectCalExposure", () =>
            {
                if (!m_CalibrationPending)
                {
                    return false;
                }
                m_CalibrationPending = false;
                Post(HWMessageId.UI_CALIBRATION_MODE, HWSubCode.CalibrationRejected,
                    string.Format(CultureInfo.InvariantCulture, "{0} calibration exposure {1} rejected", m_CalibrationMode, m_CalibrationStep + 1));
                return true;
            });
        }

        /// <summary>Stores the calibration; refused until every step is done.</summary>
        public bool HW_CompleteCalibration()
        {
            return Run("HW_CompleteCalibration", () =>
            {
                if (m_CalibrationMode == null || m_CalibrationStep < CalibrationStepCount())
                {
                    return false;
                }
                m_CalibrationMode = null;
                m_LastCalibration = DateTime.Now;
                Post(HWMessageId.PANEL_INFO, HWSubCode.PanelInfoLevel, PanelInfo());
                return true;
            });
        }

        public bool HW_AbortCalibration()
        {
            return Run("HW_AbortCalibration", () =>
            {
                m_CalibrationMode = null;
                m_CalibrationPending = false;
                return true;
            });
        }

        #endregion

        #region Stitching

        public bool HW_SetStitchMode(bool bStitching)
        {
            return Run("HW_SetStitchMode", () =>
            {
                m_StitchMode = bStitching;
                if (!bStitching)
                {
                    m_StitchTotal = 0;
                }
                return true;
            }, bStitching);
        }

        /// <summary>
        /// Lengths in mm. The image count covers the length with panels of the panel's height
        /// that overlap by nOverlap.
        /// </summary>
        public bool HW_SetupStitching(int nStitchingHeight, int nLength, int nOverlap, int nSID, int nPID, int nDirection, int nOverlapType)
        {
            return Run("HW_SetupStitching", () =>
            {
                float panelHeight = PanelRows * PixelPitch;
                if (!m_StitchMode || nLength <= 0 || nOverlap < 0 || nOverlap >= panelHeight)
                {
                    return false;
                }
                m_StitchTotal = Math.Max(1, (int)Math.Ceiling((nLength - nOverlap) / (panelHeight - nOverlap)));
                m_StitchIndex = 0;
                m_StitchDirection = nDirection;
                m_SID = nSID;
                Post(HWMessageId.STITCH_PARAM, HWSubCode.StitchHwStatus, 1);
                Post(HWMessageId.STITCH_PARAM, HWSubCode.StitchTotalImage, m_StitchTotal);
                Post(HWMessageId.STITCH_PARAM, HWSubCode.StitchDirection, m_StitchDirection);
                return true;
            }, nStitchingHeight, nLength, nOverlap, nSID, nPID, nDirection, nOverlapType);
        }

        public bool HW_StartStitching()
        {
            return Run("HW_StartStitching", StartStitching);
        }

        public bool HW_RepeatStitching()
        {
            return Run("HW_RepeatStitching", StartStitching);
        }

        private bool StartStitching()
        {
            if (m_StitchTotal <= 0)
            {
                return false;
            }
            m_StitchIndex = 0;
            Post(HWMessageId.STITCH_PARAM, HWSubCode.StitchStart, null);
            Post(HWMessageId.STITCH_PARAM, HWSubCode.StitchExpReady, 1);
            return true;
        }

        public bool HW_AcceptStitchingImage()
        {
            return Run("HW_AcceptStitchingImage", () => m_StitchIndex > 0);
        }

        /// <summary>The last stitch image is taken again.</summary>
        public bool HW_RejectStitchingImage()
        {
            return Run("HW_RejectStitchingImage", () =>
            {
                if (m_StitchIndex <= 0)
                {
                    return false;
                }
                m_StitchIndex--;
                Post(HWMessageId.STITCH_PARAM, HWSubCode.StitchExpReady, m_StitchIndex + 1);
                return true;
            });
        }

        /// <summary>One image more than planned.</summary>
        public bool HW_NewExtraView()
        {
            return Run("HW_NewExtraView", () =>
            {
                if (m_StitchTotal <= 0)
                {
                    return false;
                }
                m_StitchTotal++;
                Post(HWMessageId.STITCH_PARAM, HWSubCode.StitchExtraExpReady, m_StitchTotal);
                return true;
            });
        }

        public bool HW_CancelStitching()
        {
            return Run("HW_CancelStitching", () =>
            {
                m_StitchTotal = 0;
                Post(HWMessageId.STITCH_PARAM, HWSubCode.StitchCancel, null);
                return true;
            });
        }

        public bool HW_CompleteStitching()
        {
            return Run("HW_CompleteStitching", () =>
            {
                m_StitchTotal = 0;
                Post(HWMessageId.STITCH_PARAM, HWSubCode.StitchExit, null);
                return true;
            });
        }

        #endregion

        #region Dual energy

        public bool HW_SetDualEnergyMode(bool bDualEnergy)
        {
            return Run("HW_SetDualEnergyMode", () =>
            {
                m_DualEnergyMode = bDualEnergy;
                return true;
            }, bDualEnergy);
        }

        /// <summary>The two exposures of the next acquisition: high kV first, then low kV.</summary>
        public bool HW_SetDualEnergyCommand(int nWS, int nFO, int nET, int nAECFieldSel, float nAECDensity, float nKV1, float fMA1, float fMS1, float nKV2, float fMA2, float fMS2)
        {
            return Run("HW_SetDualEnergyCommand", () =>
            {
                m_WS = nWS;
                m_FO = nFO;
                m_ET = nET;
                m_AECField = nAECFieldSel;
                m_AECDensity = nAECDensity;
                m_DualEnergy = new float[]
                {
                    Limit(nKV1, MinKV, MaxKV), Limit(fMA1, MinMA, MaxMA), Limit(fMS1, MinMS, MaxMS),
                    Limit(nKV2, MinKV, MaxKV), Limit(fMA2, MinMA, MaxMA), Limit(fMS2, MinMS, MaxMS)
                };
                Post(HWMessageId.GEN_PARAM, HWSubCode.GenWS, m_WS);
                return true;
            }, nWS, nFO, nET, nAECFieldSel, nAECDensity, nKV1, fMA1, fMS1, nKV2, fMA2, fMS2);
        }

        private DualEnergyRecord DualEnergyParameter(float[] post)
        {
            return new DualEnergyRecord
            {
                nWS = m_WS,
                nET = m_ET,
                nFO = m_FO,
                nAECFieldSel = m_AECField,
                fAECDensity = m_AECDensity,
                fKV = post[0],
                fMA = post[1],
                fMS = post[2],
                fMAS = post[3],
                fPostMS = post[2],
                fPostMAS = post[3],
                fDAP = post[4]
            };
        }

        #endregion
    }
}
