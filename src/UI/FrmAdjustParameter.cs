/*
 * Runs a borderless, single-instance panel that loads an XML file of per-view image processing
 * settings, shows one view's values for one patient size, and pushes edits to an ImageProcControl
 * as the user changes them. Init takes a snapshot of the control's current parameters, fills the
 * view, algorithm and curve lists from it, selects the matching view, and loads its values into
 * the on-screen labels and combo boxes. The labels are the working state: the property setters
 * write them, the getters parse them back, and ApplyFullSymphonyParameter or ApplyLRShiftParameter
 * copies them into a fresh clone of the control's parameters. Save, copy and reset act on the
 * in-memory ImgProcParameter and write it back to the same file. CloseWindow raises
 * OnAdjustParameterCompleted and drops the instance, so the next Instance access builds a new
 * form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.MiniControl;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.DataModel.XmlEntity.Setting;
using SymImgProc;

namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    /// 图像调节界面。
    /// </summary>
    public partial class FrmAdjustParameter : Form
    {
        /// <summary>
        /// Combo box entry pairing a view's display text with its parameter set from
        /// m_ImgProcParam; the same object is added to both the source and target combo boxes.
        /// </summary>
        internal class ViewItem
        {
            #region Property

            public string ViewDescription = "";
            public ImgProcParameterSets ParameterSet;

            #endregion

            /// <summary>
            /// Gives the combo boxes their display text, since they show items through ToString.
            /// </summary>
            public override string ToString()
            {
                return ViewDescription;
            }
        }

        /// <summary>
        /// Source tag passed with every log line written by this form.
        /// </summary>
        private const string strLogSource = "Process.AjustParam";

        /// <summary>
        /// Maps the algorithm combo index to its caption: index 0 is "LUT", stored in the file as
        /// "ESA"; index 1 is "Symphony", stored as "SYM".
        /// </summary>
        private readonly Dictionary<string, string> m_ImageProcModeSet = null;
        private ImageProc.ImageProcControl m_ImgProcCtrl = null;
        /// <summary>
        /// In-memory copy of the parameter file; Save and Copy edit its parameter sets through the
        /// view items and then serialize the whole object back.
        /// </summary>
        private ImgProcParameter m_ImgProcParam = null;
        /// <summary>
        /// Clone of the control's parameters taken in Init; it supplies the file name, the starting
        /// view ID and the starting body size, and Reset goes back to its view ID.
        /// </summary>
        private SymImgProc.SymProcParam tempProcParam;

        /// <summary>
        /// Set by each step handler to whether that step was allowed, and read by BtnSym_MouseUp to
        /// decide whether to push the Symphony values to the image.
        /// </summary>
        bool bParamChanged;

        #region Singleton

        private static readonly object lockObj = new object();
        private static FrmAdjustParameter _instance = null;

        /// <summary>
        /// 获取本类唯一实例。
        /// </summary>
        public static FrmAdjustParameter Instance
        {
            get
            {
                lock (lockObj)
                {
                    // Creates the form lazily under the lock; once CloseWindow sets _instance to
                    // null, the next access constructs a new form with empty lists.
                    return _instance ?? (_instance = new FrmAdjustParameter());
                }
            }
        }

        #endregion

        #region Public method
        /// <summary>
        /// 初始化窗口。
        /// </summary>
        /// <param name="bounds"></param>
        /// <param name="imgProcCtrl"></param>
        public void Init(Rectangle bounds, ImageProc.ImageProcControl imgProcCtrl)
        {
            // Init must run before the form is shown or closed, because FormClosing and every
            // apply step use m_ImgProcCtrl.
            Bounds = bounds;
            m_ImgProcCtrl = imgProcCtrl;

            Loggers.LogForWorkFlow.info("SetMouseMagn -> Image", strLogSource);
            m_ImgProcCtrl.SetMouseMagn();
            Loggers.LogForWorkFlow.info("SyncSymProcParam -> Image", strLogSource);
            m_ImgProcCtrl.SyncSymProcParam();
            // The snapshot has to be taken before LoadImgProcParamFile, which reads the parameter
            // file name from it.
            tempProcParam = m_ImgProcCtrl.m_ProcParam.Clone();

            LoadImgProcParamFile();
            LoadAlgorithmType();
            LoadCurveType();
            // The body size is upper-cased and trimmed so it matches the setter's cases; any other
            // text, or an empty one, selects MEDIUM.
            PatientSize = tempProcParam.strBodySize.ToUpperInvariant().Trim();

            // Matches the view ID with TrimEqualNoCase; if no item matches, nothing is selected
            // and the call below returns without touching the controls.
            foreach (ViewItem item in m_CboSourceView.Items)
            {
                if (item.ParameterSet.ViewID.TrimEqualNoCase(tempProcParam.strViewID))
                {
                    m_CboSourceView.SelectedItem = item;
                    break;
                }
            }
            // The handler is attached only after the selection is made, so setting SelectedItem
            // above raises no event, and this direct call loads the controls and applies them
            // exactly once.
            CboSourceView_SelectedIndexChanged(null, null);
            m_CboSourceView.SelectedIndexChanged += CboSourceView_SelectedIndexChanged;

            // Points the copy target at the same view as the source by default.
            foreach (ViewItem item in m_CboCopyToView.Items)
            {
                if (item.ParameterSet.ViewID.TrimEqualNoCase(tempProcParam.strViewID))
                {
                    m_CboCopyToView.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Raised by CloseWindow before the form closes, so subscribers see the final parameters
        /// already applied to the image control.
        /// </summary>
        public static event Action OnAdjustParameterCompleted;
        /// <summary>
        /// 关闭自身并清理自身的实例池。
        /// </summary>
        public static void CloseWindow()
        {
            // Does nothing when no instance exists; otherwise Close runs
            // FrmAdjustParameter_FormClosing, which switches the mouse mode back and disposes the
            // tooltip.
            if (_instance != null)
            {
                if (OnAdjustParameterCompleted != null)
                {
                    OnAdjustParameterCompleted();
                }

                _instance.Close();
                _instance = null;
            }
        }
        #endregion

        #region Initial method

        /// <summary>
        /// Tooltip shared by the four patient size buttons; it is disposed when the form closes.
        /// </summary>
        private readonly MiniToolTip m_ToolTip = new MiniToolTip();

        #region Constructor
        /// <summary>
        /// 私有化默认构造函数，防止被实例化。
        /// </summary>
        private FrmAdjustParameter()
        {
            InitializeComponent();
            LoadResource();

            // Only these two keys exist, so the algorithm combo always gets exactly two entries,
            // in index order 0 then 1.
            m_ImageProcModeSet = new Dictionary<string, string>()
            {
                {"0", "LUT" },
                {"1", "Symphony"}
            };

            // Tags hold the same strings that the PatientSize property returns and accepts, so
            // BtnPs_Click can pass the tag straight to it.
            m_BtnPsLarge.Tag = "LARGE";
            m_BtnPsMedium.Tag = "MEDIUM";
            m_BtnPsSmall.Tag = "SMALL";
            m_BtnPsPaediatric.Tag = "PAEDIATRIC";
        }

        private void FrmAdjustParameter_FormClosing(object sender, FormClosingEventArgs e)
        {
            Loggers.LogForWorkFlow.info("SetMousePointMode -> Image", strLogSource);
            // Returns the image control to point mode, undoing the SetMouseMagn call made in Init.
            m_ImgProcCtrl.SetMousePointMode();

            if (m_ToolTip != null)
            {
                m_ToolTip.Dispose();
            }
        }
        #endregion

        #region Load resource
        private void LoadResource()
        {
            // Replaces the designer's default texts with localized strings, looked up by key in
            // the resource settings.
            AppSettingClass appsetting = ConfigManager.DROCUMResource;
            m_LblTitle.Text = appsetting["AdjustParameter_Title"];
            m_LblFromCaption.Text = appsetting["AdjustParameter_Lbl_CopyFrom"];
            m_LblToCaption.Text = appsetting["AdjustParameter_Lbl_CopyTo"];
            m_BtnCopyTo.Text = appsetting["AdjustParameter_Btn_CopyTo"];

            m_ToolTip.SetToolTip(m_BtnPsLarge, appsetting["NewPatient_Btn_Large"]);
            m_ToolTip.SetToolTip(m_BtnPsMedium, appsetting["NewPatient_Btn_Medium"]);
            m_ToolTip.SetToolTip(m_BtnPsSmall, appsetting["NewPatient_Btn_Small"]);
            m_ToolTip.SetToolTip(m_BtnPsPaediatric, appsetting["NewPatient_Btn_Pediatric"]);

            m_LblApplifierCaption.Text = appsetting["AdjustParameter_Lbl_Applifier"];
            m_LblEqualizationCaption.Text = appsetting["AdjustParameter_Lbl_Equalization"];
            m_LblDetailCaption.Text = appsetting["AdjustParameter_Lbl_Detail"];
            m_LblNoiseModeCaption.Text = appsetting["AdjustParameter_Lbl_NoiseMode"];
            m_LblLShiftCaption.Text = appsetting["AdjustParameter_Lbl_LShift"];
            m_LblRShiftCaption.Text = appsetting["AdjustParameter_Lbl_RShift"];

            m_BtnSaveParameter.Text = appsetting["AdjustParameter_Lbl_SaveParam"];
            m_BtnResetParameter.Text = appsetting["AdjustParameter_Lbl_ResetParam"];
            m_BtnOK.Text = appsetting["AdjustParameter_Btn_OK"];
        }
        #endregion

        #region Load image parameter setting file
        /// <summary>
        /// 加载View Image Processing Parameter文件。
        /// </summary>
        private void LoadImgProcParamFile()
        {
            // When the file is missing, the error is logged and both view lists stay empty; later
            // handlers then find no selected item and return early.
            if (!File.Exists(tempProcParam.strPramFilename))
            {
                Loggers.LogForWorkFlow.error(string.Format("File not exist: {0}",
                                                           tempProcParam.strPramFilename), strLogSource);
                return;
            }

            // A null result or a file with no parameter sets also leaves the lists empty.
            m_ImgProcParam = ObjectXMLSerializer<ImgProcParameter>.Load(tempProcParam.strPramFilename);
            if (m_ImgProcParam == null || m_ImgProcParam.parameterSets == null)
            {
                return;
            }

            foreach (ImgProcParameterSets imgPSs in m_ImgProcParam.parameterSets)
            {
                // Parameter sets whose ViewID has no entry in the view configuration are left out
                // of both lists.
                Views view = ConfigManager.View[imgPSs.ViewID];
                if (view != null)
                {
                    ViewItem viewItem = new ViewItem()
                                        {
                                            ViewDescription = view.ViewDescription,
                                            ParameterSet = imgPSs
                                        };
                    // The same ViewItem object goes into both combo boxes, so both refer to the
                    // same parameter set.
                    m_CboSourceView.Items.Add(viewItem);
                    m_CboCopyToView.Items.Add(viewItem);
                }
            }
        }
        #endregion

        #region Load Algorithm Type
        private void LoadAlgorithmType()
        {
            // Adding key "0" first makes combo index 0 mean LUT/ESA and index 1 mean Symphony,
            // which is how Algorithm is read.
            m_CboAlgorithm.Items.Add(m_ImageProcModeSet["0"]);
            m_CboAlgorithm.Items.Add(m_ImageProcModeSet["1"]);
        }
        #endregion

        #region Load Curve Type
        private void LoadCurveType()
        {
            AppSettingClass appSetting = ConfigManager.ImageCurveMode;
            // When the curve configuration is missing, the combo stays empty; the CurveType getter
            // then returns 1 and the setter selects nothing.
            if (appSetting == null || appSetting.data == null)
            {
                return;
            }
            m_CboCurveType.Items.AddRange(appSetting.data);
        }
        #endregion

        #endregion

        #region Event Handler

        #region View selection
        /// <summary>
        /// Reloads every on-screen value from the stored settings of the selected view for the
        /// current patient size, which discards any unsaved step changes, then applies them to the
        /// image.
        /// </summary>
        private void CboSourceView_SelectedIndexChanged(object sender, EventArgs e)
        {
            ViewItem viewItem = m_CboSourceView.SelectedItem as ViewItem;
            if (viewItem == null)
            {
                return;
            }

            // Returns without changing anything when the view has no entry for this patient size.
            ImgProcTech imgProcTech = viewItem.ParameterSet[PatientSize];
            if (imgProcTech == null)
            {
                return;
            }

            ViewID = viewItem.ParameterSet.ViewID;
            // Only the exact string "SYM" selects Symphony; any other mode string, including
            // "ESA", maps to 0. Setting Algorithm here does not raise
            // CboAlgorithm_SelectedIndexChanged.
            Algorithm = (imgProcTech.ImgProcessMode == "SYM") ? 1 : 0;
            CurveType = Convert.ToInt32(imgProcTech.CurveType);
            // The four Symphony values and the two hidden levels go through setters that clamp to
            // 1..20; for example, a stored Contrast of "25" shows as 20.
            Applifier = Convert.ToInt32(imgProcTech.Contrast);
            Equalization = Convert.ToInt32(imgProcTech.Latitude);
            Detail = Convert.ToInt32(imgProcTech.Detail);
            NoiseMode = Convert.ToInt32(imgProcTech.NoiseMode);
            BoneLevel = Convert.ToInt32(imgProcTech.BoneLevel);
            NoiseLevel = Convert.ToInt32(imgProcTech.NoiseLevel);

            // Each algorithm keeps its own shift pair. RShift is shown negated: a stored
            // Esa_RShift of "3" appears as -3, and SetPsParam negates it back when saving.
            switch (Algorithm)
            {
                case 0:
                    SetSymParamControl(false);
                    LShift = Convert.ToInt32(imgProcTech.Esa_LShift);
                    RShift = -Convert.ToInt32(imgProcTech.Esa_RShift);
                    break;
                case 1:
                    SetSymParamControl(true);
                    LShift = Convert.ToInt32(imgProcTech.Sym_LShift);
                    RShift = -Convert.ToInt32(imgProcTech.Sym_RShift);
                    break;
            }

            // Pushes the whole loaded set to the image with Symphony display on.
            ApplyFullSymphonyParameter();
        }
        #endregion

        #region Copy all parameter to another view
        /// <summary>
        /// Copies the stored settings of all four patient sizes from the source view to the target
        /// view and writes the file. Unsaved on-screen changes are not part of the copy.
        /// </summary>
        private void BtnCopyTo_Click(object sender, EventArgs e)
        {
            try
            {
                Loggers.LogForWorkFlow.info("Copy parameter...", strLogSource);

                ViewItem srcView = m_CboSourceView.SelectedItem as ViewItem;
                ViewItem desView = m_CboCopyToView.SelectedItem as ViewItem;
                // A missing selection in either combo box throws here; the catch below logs it and
                // shows the failure message.
                Loggers.LogForWorkFlow.info("Source ViewID: " + srcView.ParameterSet.ViewID, strLogSource);
                Loggers.LogForWorkFlow.info("Des ViewID: " + desView.ParameterSet.ViewID, strLogSource);

                if (!MsgBox.ShowOkOrCancel(
                    string.Format(ConfigManager.DROCUMResource["AdjustParameter_MSgBox_ConfirmCopyParamter"],
                    srcView.ViewDescription, desView.ViewDescription), "",
                    ConfigManager.DROCUMResource["MsgBox_Ok"],
                    ConfigManager.DROCUMResource["MsgBox_Cancel"]))
                {
                    Loggers.LogForWorkFlow.info("Cacel copy to parameter", strLogSource);
                    return;
                }

                // If a size throws part way through, the sizes before it are already changed in
                // memory but the file is not written.
                CopyPsParam(srcView.ParameterSet, desView.ParameterSet, "LARGE");
                CopyPsParam(srcView.ParameterSet, desView.ParameterSet, "MEDIUM");
                CopyPsParam(srcView.ParameterSet, desView.ParameterSet, "SMALL");
                CopyPsParam(srcView.ParameterSet, desView.ParameterSet, "PAEDIATRIC");

                ObjectXMLSerializer<ImgProcParameter>.Save(m_ImgProcParam, tempProcParam.strPramFilename);
                Loggers.LogForWorkFlow.info("Copy parameter done", strLogSource);
                MsgBox.ShowOk(ConfigManager.DROCUMResource["AdjustParameter_MsgBox_CopyParamSuccessful"], "",
                              ConfigManager.DROCUMResource["MsgBox_Ok"]);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                MsgBox.ShowOk(ConfigManager.DROCUMResource["AdjustParameter_MsgBox_CopyParamFailed"], "",
                              ConfigManager.DROCUMResource["MsgBox_Ok"]);
            }
        }

        /// <summary>
        /// Copies twelve stored fields for one patient size, including both the ESA and Symphony
        /// shift pairs whatever the current algorithm is.
        /// </summary>
        private void CopyPsParam(ImgProcParameterSets srcParamSet, ImgProcParameterSets desParamSet, string ps)
        {
            desParamSet[ps].BoneLevel = srcParamSet[ps].BoneLevel;
            desParamSet[ps].Contrast = srcParamSet[ps].Contrast;
            desParamSet[ps].CurveType = srcParamSet[ps].CurveType;
            desParamSet[ps].Detail = srcParamSet[ps].Detail;
            desParamSet[ps].Esa_LShift = srcParamSet[ps].Esa_LShift;
            desParamSet[ps].Esa_RShift = srcParamSet[ps].Esa_RShift;
            desParamSet[ps].ImgProcessMode = srcParamSet[ps].ImgProcessMode;
            desParamSet[ps].Latitude = srcParamSet[ps].Latitude;
            desParamSet[ps].NoiseLevel = srcParamSet[ps].NoiseLevel;
            desParamSet[ps].NoiseMode = srcParamSet[ps].NoiseMode;
            desParamSet[ps].Sym_LShift = srcParamSet[ps].Sym_LShift;
            desParamSet[ps].Sym_RShift = srcParamSet[ps].Sym_RShift;
        }
        #endregion

        #region Patient size adjusting
        private void BtnPs_Click(object sender, EventArgs e)
        {
            MiniButton ps = sender as MiniButton;
            if (ps == null)
            {
                return;
            }
            // Clicking the size that is already selected does nothing, so it does not reload and
            // lose unsaved changes.
            if (ps.Hot)
            {
                return;
            }

            PatientSize = ps.Tag as string;
            // Reloads the controls from the stored values for the new size and applies them,
            // dropping any unsaved changes.
            CboSourceView_SelectedIndexChanged(null, null);
        }
        #endregion

        #region Symphony algorithm parameter
        // Algorithm select
        private void CboAlgorithm_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler is attached only by the Algorithm setter, so it responds to user
            // changes after the first programmatic selection in
            // CboSourceView_SelectedIndexChanged.
            ViewItem viewItem = m_CboSourceView.SelectedItem as ViewItem;
            if (viewItem == null)
            {
                return;
            }

            ImgProcTech imgProcTech = viewItem.ParameterSet[PatientSize];
            if (imgProcTech == null)
            {
                return;
            }

            // Only the shift pair is reloaded, from the stored values of the chosen algorithm; the
            // Symphony values on screen are kept as they are and applied with the new mode.
            Algorithm = m_CboAlgorithm.SelectedIndex;
            if (Algorithm == 0)
            {
                SetSymParamControl(false);
                // Copies the stored text directly, bypassing the LShift setter; RShift is negated
                // for display as elsewhere.
                m_LblLShift.Text = imgProcTech.Esa_LShift;
                RShift = -Convert.ToInt32(imgProcTech.Esa_RShift);
            }
            else
            {
                SetSymParamControl(true);
                m_LblLShift.Text = imgProcTech.Sym_LShift;
                RShift = -Convert.ToInt32(imgProcTech.Sym_RShift);
            }

            ApplyFullSymphonyParameter();
        }

        private void CboCurveType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The curve is sent to the image control as soon as it is picked, using the item's
            // display text, and without going through ApplyFullSymphonyParameter. The handler is
            // attached by the CurveType setter.
            string curveType = m_CboCurveType.SelectedItem.ToString();
            Loggers.LogForWorkFlow.info("SetCurveMode -> Image: " + curveType, strLogSource);
            m_ImgProcCtrl.SetCurveMode(curveType);
        }

        #region Increase or Decrease parameter
        /// <summary>
        /// The limit check reads the contrast last applied to the image, not the label. While the
        /// button repeats on a long press, the label keeps stepping and the setter stops it at 1;
        /// the image is updated only on mouse up.
        /// </summary>
        private void m_BtnDecApplifier_Click(object sender, EventArgs e)
        {
            bParamChanged = (m_ImgProcCtrl.m_ProcParam.synP.m_nContrast > 1);
            if (!bParamChanged)
            {
                return;
            }
            Applifier -= 1;
        }

        private void m_BtnIncApplifier_Click(object sender, EventArgs e)
        {
            // Example: if the applied contrast is 19, each repeat passes the check, so the label
            // goes to 20 and then stays at 20 because the setter clamps it.
            bParamChanged = (m_ImgProcCtrl.m_ProcParam.synP.m_nContrast < 20);
            if (!bParamChanged)
            {
                return;
            }
            Applifier += 1;
        }

        private void m_BtnDecEqualization_Click(object sender, EventArgs e)
        {
            // Same pattern for Latitude, shown as Equalization: the check uses the applied value
            // and the label is clamped to 1..20.
            bParamChanged = (m_ImgProcCtrl.m_ProcParam.synP.m_nLatitude > 1);
            if (!bParamChanged)
            {
                return;
            }
            Equalization -= 1;
        }

        private void m_BtnIncEqualization_Click(object sender, EventArgs e)
        {
            bParamChanged = (m_ImgProcCtrl.m_ProcParam.synP.m_nLatitude < 20);
            if (!bParamChanged)
            {
                return;
            }
            Equalization += 1;
        }

        private void m_BtnDecDetail_Click(object sender, EventArgs e)
        {
            // Same pattern for Detail, within 1..20.
            bParamChanged = (m_ImgProcCtrl.m_ProcParam.synP.m_nDetail > 1);
            if (!bParamChanged)
            {
                return;
            }
            Detail -= 1;
        }

        private void m_BtnIncDetail_Click(object sender, EventArgs e)
        {
            bParamChanged = (m_ImgProcCtrl.m_ProcParam.synP.m_nDetail < 20);
            if (!bParamChanged)
            {
                return;
            }
            Detail += 1;
        }

        private void m_BtnDecNoiseMode_Click(object sender, EventArgs e)
        {
            // Same pattern for NoiseMode, within 1..20.
            bParamChanged = (m_ImgProcCtrl.m_ProcParam.synP.m_nNoiseMode > 1);
            if (!bParamChanged)
            {
                return;
            }
            NoiseMode -= 1;
        }

        private void m_BtnIncNoiseMode_Click(object sender, EventArgs e)
        {
            bParamChanged = (m_ImgProcCtrl.m_ProcParam.synP.m_nNoiseMode < 20);
            if (!bParamChanged)
            {
                return;
            }
            NoiseMode += 1;
        }

        /// <summary>
        /// Applies the full Symphony set once, when the button is released, and only if the last
        /// step was allowed. This avoids reprocessing the image on every timer repeat.
        /// </summary>
        private void BtnSym_MouseUp(object sender, MouseEventArgs e)
        {
            if (bParamChanged)
            {
                ApplyFullSymphonyParameter();
            }
        }

        private void m_BtnDecLShift_Click(object sender, EventArgs e)
        {
            // Unlike the Symphony steps, the shift steps check the displayed value, stay within
            // -8..8, and apply to the image right away through ApplyLRShiftParameter.
            bParamChanged = LShift > -8;
            if (!bParamChanged)
            {
                return;
            }

            LShift -= 1;
            ApplyLRShiftParameter();
        }

        private void m_BtnIncLShift_Click(object sender, EventArgs e)
        {
            bParamChanged = LShift < 8;
            if (!bParamChanged)
            {
                return;
            }

            LShift += 1;
            ApplyLRShiftParameter();
        }

        private void m_BtnDecRShift_Click(object sender, EventArgs e)
        {
            // The bound applies to the negated display value, so a displayed -8 corresponds to a
            // stored RShift of 8.
            bParamChanged = RShift > -8;
            if (!bParamChanged)
            {
                return;
            }

            RShift -= 1;
            ApplyLRShiftParameter();
        }

        private void m_BtnIncRShift_Click(object sender, EventArgs e)
        {
            bParamChanged = RShift < 8;
            if (!bParamChanged)
            {
                return;
            }

            RShift += 1;
            ApplyLRShiftParameter();
        }
        #endregion

        #region Save parameter
        /// <summary>
        /// Writes the on-screen values into all four patient sizes of the selected view, not only
        /// the current size, and then saves the whole file.
        /// </summary>
        private void m_BtnSaveParameter_Click(object sender, EventArgs e)
        {
            Loggers.LogForWorkFlow.info("Save parameter...", strLogSource);
            try
            {
                ViewItem view = m_CboSourceView.SelectedItem as ViewItem;
                if (view == null)
                {
                    return;
                }

                // The confirmation text is formatted with the view description; if the user
                // cancels, nothing changes in memory or on disk.
                if (!MsgBox.ShowOkOrCancel(
                    string.Format(ConfigManager.DROCUMResource["AdjustParameter_MsgBox_ConfirmSaveParamter"],
                    view.ViewDescription), "",
                    ConfigManager.DROCUMResource["MsgBox_Ok"],
                    ConfigManager.DROCUMResource["MsgBox_Cancel"]))
                {
                    Loggers.LogForWorkFlow.info("Cancel save parameter", strLogSource);
                    return;
                }

                Loggers.LogForWorkFlow.info(string.Format("ViewID({0})", view.ParameterSet.ViewID), strLogSource);
                SetPsParam(view.ParameterSet, "LARGE");
                SetPsParam(view.ParameterSet, "MEDIUM");
                SetPsParam(view.ParameterSet, "SMALL");
                SetPsParam(view.ParameterSet, "PAEDIATRIC");

                // Any exception from the setters or from serialization is caught below, logged,
                // and reported with the failure message.
                ObjectXMLSerializer<ImgProcParameter>.Save(m_ImgProcParam, tempProcParam.strPramFilename);
                Loggers.LogForWorkFlow.info("Save parameter done", strLogSource);
                MsgBox.ShowOk(ConfigManager.DROCUMResource["AdjustParameter_MsgBox_SaveParamSuccessful"], "",
                              ConfigManager.DROCUMResource["MsgBox_Ok"]);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                MsgBox.ShowOk(ConfigManager.DROCUMResource["AdjustParameter_MsgBox_SaveParamFailed"], "",
                              ConfigManager.DROCUMResource["MsgBox_Ok"]);
            }
        }

        private void SetPsParam(ImgProcParameterSets paramSet, string ps)
        {
            // A size that has no entry in this view is skipped without error.
            ImgProcTech param = paramSet[ps];
            if (param == null)
            {
                return;
            }

            // Algorithm 0 is written as "ESA" and any other index as "SYM", matching how the mode
            // is read back on load.
            param.ImgProcessMode = (Algorithm == 0) ? "ESA" : "SYM";
            param.CurveType = CurveType.ToString();
            param.Contrast = Applifier.ToString();
            param.Latitude = Equalization.ToString();
            param.Detail = Detail.ToString();
            param.NoiseMode = NoiseMode.ToString();
            param.BoneLevel = BoneLevel.ToString();
            param.NoiseLevel = NoiseLevel.ToString();

            // Only the current algorithm's shift pair is written; the other pair keeps its stored
            // value. Example: ESA with LShift 2 and RShift -3 gives Esa_LShift "2" and Esa_RShift
            // "3".
            switch (Algorithm)
            {
                case 0:
                    param.Esa_LShift = LShift.ToString();
                    param.Esa_RShift = (-RShift).ToString();
                    break;
                case 1:
                    param.Sym_LShift = LShift.ToString();
                    param.Sym_RShift = (-RShift).ToString();
                    break;
            }
        }
        #endregion

        #region Reset parameter
        private void m_BtnResetParameter_Click(object sender, EventArgs e)
        {
            if (!MsgBox.ShowOkOrCancel(ConfigManager.DROCUMResource["AdjustParameter_MsgBox_ConfirmResetParameter"],
                                       "",
                                       ConfigManager.DROCUMResource["MsgBox_Ok"],
                                       ConfigManager.DROCUMResource["MsgBox_Cancel"]))
            {
                Loggers.LogForWorkFlow.info("Cancel reset parameter", strLogSource);
                return;
            }

            // The handler is detached while reselecting so it runs once through the direct call
            // below, whether or not the selection actually changes. The values come from the
            // in-memory file data, including earlier saves, and the current patient size is kept.
            m_CboSourceView.SelectedIndexChanged -= CboSourceView_SelectedIndexChanged;
            foreach (ViewItem item in m_CboSourceView.Items)
            {
                if (item.ParameterSet.ViewID.TrimEqualNoCase(tempProcParam.strViewID))
                {
                    m_CboSourceView.SelectedItem = item;
                    break;
                }
            }
            CboSourceView_SelectedIndexChanged(null, null);
            m_CboSourceView.SelectedIndexChanged += CboSourceView_SelectedIndexChanged;
        }
        #endregion
        private void m_BtnOK_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
        #endregion

        /// <summary>
        /// Builds a clone of the control's current parameters, overwrites the view, mode, curve,
        /// Symphony values and the current algorithm's shift pair, installs the clone and redraws
        /// with Symphony on.
        /// </summary>
        private void ApplyFullSymphonyParameter()
        {
            Loggers.LogForWorkFlow.info("Apply symphony parameter...", strLogSource);

            SymImgProc.SymProcParam symProcParam = m_ImgProcCtrl.m_ProcParam.Clone();
            // The view ID comes from the selected source item through the ViewID getter.
            symProcParam.strViewID = ViewID;
            symProcParam.synP.m_nImageProcMode = Algorithm;
            symProcParam.synP.m_nCurveType = CurveType;
            symProcParam.synP.m_nContrast = Applifier;
            symProcParam.synP.m_nLatitude = Equalization;
            symProcParam.synP.m_nDetail = Detail;
            symProcParam.synP.m_nNoiseMode = NoiseMode;
            // BoneLevel and NoiseLevel have no on-screen control; they carry the values loaded for
            // the view, clamped to 1..20.
            symProcParam.synP.m_nBoneLevel = BoneLevel;
            symProcParam.synP.m_nNoiseLevel = NoiseLevel;
            Loggers.LogForWorkFlow.debug(string.Format("ViewID({0}), ImageProcMode({1}), CurveType({2}), Applifier({3}), Equalization({4}), Detail({5}), NoiseMode({6})",symProcParam.strViewID,
                     symProcParam.synP.m_nImageProcMode, symProcParam.synP.m_nCurveType,
                     symProcParam.synP.m_nContrast, symProcParam.synP.m_nLatitude, symProcParam.synP.m_nDetail,
                     symProcParam.synP.m_nNoiseMode), strLogSource);

            // An Algorithm index other than 0 or 1, such as -1 when nothing is selected, leaves
            // both shift pairs as they were cloned.
            switch (Algorithm)
            {
                case 0:
                    symProcParam.synP.m_nEsaLShift = LShift;
                    // The displayed RShift is negated back into the stored sign, as in SetPsParam.
                    symProcParam.synP.m_nEsaRShift = -RShift;
                    Loggers.LogForWorkFlow.debug(string.Format("EsaLShift({0}), EsaRShift({1})", symProcParam.synP.m_nEsaLShift, symProcParam.synP.m_nEsaRShift),strLogSource);
                    break;
                case 1:
                    symProcParam.synP.m_nSymLShift = LShift;
                    symProcParam.synP.m_nSymRShift = -RShift;
                    Loggers.LogForWorkFlow.debug(
                                string.Format("SymLShift({0}), SymRShift({1})",
                                              symProcParam.synP.m_nSymLShift,
                                              symProcParam.synP.m_nSymRShift), strLogSource);
                    break;
            }

            m_ImgProcCtrl.m_ProcParam = symProcParam;
            Loggers.LogForWorkFlow.info("showsymphony -> Image: true", strLogSource);
            m_ImgProcCtrl.showsymphony(true);

            Loggers.LogForWorkFlow.info("Apply symphony parameter done", strLogSource);
        }

        /// <summary>
        /// Updates only the current algorithm's shift pair on a clone of the applied parameters and
        /// redraws with Symphony display off; the other Symphony values stay as last applied.
        /// </summary>
        private void ApplyLRShiftParameter()
        {
            Loggers.LogForWorkFlow.info("Apply WW & WL parameter...", strLogSource);
            SymImgProc.SymProcParam symProcParam = m_ImgProcCtrl.m_ProcParam.Clone();
            switch (Algorithm)
            {
                case 0:
                    symProcParam.synP.m_nEsaLShift = LShift;
                    symProcParam.synP.m_nEsaRShift = -RShift;
                    Loggers.LogForWorkFlow.debug(string.Format("EsaLShift({0}), EsaRShift({1})", symProcParam.synP.m_nEsaLShift, symProcParam.synP.m_nEsaRShift), strLogSource);
                    break;
                case 1:
                    symProcParam.synP.m_nSymLShift = LShift;
                    symProcParam.synP.m_nSymRShift = -RShift;
                    Loggers.LogForWorkFlow.debug(
                                string.Format("SymLShift({0}), SymRShift({1})",
                                              symProcParam.synP.m_nSymLShift,
                                              symProcParam.synP.m_nSymRShift), strLogSource);
                    break;
            }

            m_ImgProcCtrl.m_ProcParam = symProcParam;
            Loggers.LogForWorkFlow.info("showsymphony -> Image: false", strLogSource);
            m_ImgProcCtrl.showsymphony(false);

            Loggers.LogForWorkFlow.info("Apply WW & WL parameter done", strLogSource);
        }

        /// <summary>
        /// Enables or disables the eight Symphony step buttons; the shift buttons remain enabled
        /// for both algorithms.
        /// </summary>
        private void SetSymParamControl(bool bEnable)
        {
            m_BtnDecApplifier.Enabled = bEnable;
            m_BtnIncApplifier.Enabled = bEnable;
            m_BtnDecEqualization.Enabled = bEnable;
            m_BtnIncEqualization.Enabled = bEnable;
            m_BtnDecDetail.Enabled = bEnable;
            m_BtnIncDetail.Enabled = bEnable;
            m_BtnDecNoiseMode.Enabled = bEnable;
            m_BtnIncNoiseMode.Enabled = bEnable;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Always returns the ViewID of the selected source item, or null when nothing is selected.
        /// Assignments to this property are discarded.
        /// </summary>
        private string ViewID
        {
            get
            {
                ViewItem view = m_CboSourceView.SelectedItem as ViewItem;
                return (view != null) ? view.ParameterSet.ViewID : null;
            }
            set
            {
            }
        }

        /// <summary>
        /// 获取或设置Patient Size。
        /// </summary>
        private string PatientSize
        {
            // Returns the first selected button, checked in the order Large, Medium, Small,
            // Paediatric; if none is selected, it returns MEDIUM.
            get
            {
                if (m_BtnPsLarge.Hot)
                {
                    return "LARGE";
                }
                if (m_BtnPsMedium.Hot)
                {
                    return "MEDIUM";
                }
                if (m_BtnPsSmall.Hot)
                {
                    return "SMALL";
                }
                if (m_BtnPsPaediatric.Hot)
                {
                    return "PAEDIATRIC";
                }
                return "MEDIUM";
            }
            set
            {
                // All four buttons are cleared first, so exactly one is selected afterwards; an
                // unrecognized value, such as "PEDIATRIC", selects MEDIUM.
                m_BtnPsLarge.Hot = false;
                m_BtnPsMedium.Hot = false;
                m_BtnPsSmall.Hot = false;
                m_BtnPsPaediatric.Hot = false;

                switch (value)
                {
                    case "LARGE":
                        m_BtnPsLarge.Hot = true; break;
                    case "MEDIUM":
                        m_BtnPsMedium.Hot = true; break;
                    case "SMALL":
                        m_BtnPsSmall.Hot = true; break;
                    case "PAEDIATRIC":
                        m_BtnPsPaediatric.Hot = true; break;
                    default:
                        m_BtnPsMedium.Hot = true; break;
                }
            }
        }

        /// <summary>
        /// 获取或设置Algorithm选择索引。
        /// </summary>
        private int Algorithm
        {
            get { return m_CboAlgorithm.SelectedIndex; }
            set
            {
                // The handler is detached during the assignment, so setting the index in code does
                // not rerun the reload. Attaching it afterwards is also what first wires the
                // handler to the combo box.
                m_CboAlgorithm.SelectedIndexChanged -= CboAlgorithm_SelectedIndexChanged;
                m_CboAlgorithm.SelectedIndex = value;
                m_CboAlgorithm.SelectedIndexChanged += CboAlgorithm_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// 获取或设置Curve Type类型。
        /// </summary>
        private int CurveType
        {
            get
            {
                // Curve keys are 1-based in the configuration and 0-based here: key "1" gives 0.
                // With no selection, the result is 1.
                Data data = m_CboCurveType.SelectedItem as Data;
                if (data == null)
                {
                    return 1;
                }
                return Convert.ToInt32(data.key) - 1;
            }
            set
            {
                // Selects the first item whose key minus one equals the value; if none matches,
                // the previous selection stays. The handler is detached so that loading does not
                // send the curve to the image.
                m_CboCurveType.SelectedIndexChanged -= CboCurveType_SelectedIndexChanged;
                foreach (Data data in m_CboCurveType.Items)
                {
                    if ((Convert.ToInt32(data.key) - 1) == value)
                    {
                        m_CboCurveType.SelectedItem = data;
                        break;
                    }
                }
                m_CboCurveType.SelectedIndexChanged += CboCurveType_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// 获取或设置Applifier参数。
        /// </summary>
        private int Applifier
        {
            // The label text is the stored value, so the getter parses it back. Convert.ToInt32
            // throws on non-numeric text.
            get { return Convert.ToInt32(m_LblApplifier.Text); }
            set
            {
                // Clamps to 1..20: for example, 21 shows as 20 and 0 shows as 1.
                if (value > 20)
                {
                    m_LblApplifier.Text = 20.ToString();
                    return;
                }
                if (value < 1)
                {
                    m_LblApplifier.Text = 1.ToString();
                    return;
                }
                m_LblApplifier.Text = value.ToString();
            }
        }

        /// <summary>
        /// 获取或设置Equalization参数。
        /// </summary>
        private int Equalization
        {
            get { return Convert.ToInt32(m_LblEqualization.Text); }
            set
            {
                if (value > 20)
                {
                    m_LblEqualization.Text = 20.ToString();
                    return;
                }
                if (value < 1)
                {
                    m_LblEqualization.Text = 1.ToString();
                    return;
                }
                m_LblEqualization.Text = value.ToString();
            }
        }

        /// <summary>
        /// 获取或设置Detail参数。
        /// </summary>
        private int Detail
        {
            get { return Convert.ToInt32(m_LblDetail.Text); }
            set
            {
                if (value > 20)
                {
                    m_LblDetail.Text = 20.ToString();
                    return;
                }
                if (value < 1)
                {
                    m_LblDetail.Text = 1.ToString();
                    return;
                }
                m_LblDetail.Text = value.ToString();
            }
        }

        /// <summary>
        /// 获取或设置NoiseMode参数
        /// </summary>
        private int NoiseMode
        {
            get { return Convert.ToInt32(m_LblNoiseMode.Text); }
            set
            {
                if (value > 20)
                {
                    m_LblNoiseMode.Text = 20.ToString();
                    return;
                }
                if (value < 1)
                {
                    m_LblNoiseMode.Text = 1.ToString();
                    return;
                }
                m_LblNoiseMode.Text = value.ToString();
            }
        }

        /// <summary>
        /// Backing value with no control on screen; it is loaded from the parameter set, clamped to
        /// 1..20, and saved and applied unchanged.
        /// </summary>
        private int _boneLevel;
        private int BoneLevel
        {
            get { return _boneLevel; }
            set
            {
                if (value > 20)
                {
                    _boneLevel = 20;
                    return;
                }
                if (value < 1)
                {
                    _boneLevel = 1;
                    return;
                }
                _boneLevel = value;
            }
        }

        /// <summary>
        /// Like _boneLevel, this is a hidden value clamped to 1..20 that is loaded, saved and
        /// applied without being edited on screen.
        /// </summary>
        private int _noiseLevel;
        private int NoiseLevel
        {
            get
            {
                return _noiseLevel;
            }
            set
            {
                if (value > 20)
                {
                    _noiseLevel = 20;
                    return;
                }
                if (value < 1)
                {
                    _noiseLevel = 1;
                    return;
                }
                _noiseLevel = value;
            }
        }

        /// <summary>
        /// 获取或设置LShift参数。
        /// </summary>
        private int LShift
        {
            // Not clamped here; only the step handlers keep it within -8..8, and
            // CboAlgorithm_SelectedIndexChanged writes the stored text directly.
            get { return Convert.ToInt32(m_LblLShift.Text); }
            set { m_LblLShift.Text = value.ToString(); }
        }

        /// <summary>
        /// Named forms of the limits written as literals in the setters and step handlers: 1..20
        /// for the Symphony values and -8..8 for the shifts.
        /// </summary>
        private const int maxParamValue = 20;
        private const int minParamValue = 1;
        private const int maxWWWLValue = 8;
        private const int minWWWLValue = -8;

        /// <summary>
        /// 获取或设置RShift参数。
        /// </summary>
        private int RShift
        {
            // Holds the negated stored right shift as displayed text and, like LShift, is not
            // clamped here.
            get { return Convert.ToInt32(m_LblRShift.Text); }
            set { m_LblRShift.Text = value.ToString(); }
        }
        #endregion
    }
}
