/*
 * Provides one shared calibration window: Instance creates it on first access and CloseWindow
 * closes it and clears the reference, so the next access builds a new form. On load, the title,
 * tips, label and button texts are read from ConfigManager.DROCUMResource. Calibrate passes the
 * typed length string to OnMeasurementCalibration; a false result keeps the window open, otherwise
 * OnMeasurementCalibrationCompleted runs and the window closes. If OnMeasurementCalibration is
 * unset, Calibrate just closes the window.
 */
using System;
using System.Windows.Forms;

namespace Belrorel.Library.MVC.UI
{
    public partial class FrmMeasurementCalibration : Form
    {
        #region Field

        /// <summary>
        /// The one live window; null before the first Instance access and again after CloseWindow.
        /// </summary>
        private static FrmMeasurementCalibration _instance;

        /// <summary>
        /// this parameter is calibrated length value string
        /// </summary>
        public Func<string, bool> OnMeasurementCalibration;
        public Action OnMeasurementCalibrationCompleted;

        #endregion Field

        #region Public Property

        /// <summary>
        /// display new window or bring out present window
        /// </summary>
        public static FrmMeasurementCalibration Instance
        {
            get
            {
                // The first access creates the form; later accesses return that same form until
                // CloseWindow clears it.
                return _instance ?? (_instance = new FrmMeasurementCalibration());
            }
        }

        #endregion Public Property

        #region Public Method

        public void CloseWindow()
        {
            if (_instance != null)
            {
                _instance.Close();
                // Clearing the reference after Close makes the next Instance access build a fresh
                // form instead of returning the closed one.
                _instance = null;
            }
        }

        #endregion Public Method

        #region Private Constructor

        private FrmMeasurementCalibration()
        {
            InitializeComponent();
        }

        #endregion Private Constructor

        #region Event Handler

        private void FrmMeasurementCalibration_Load(object sender, EventArgs e)
        {
            var appSetting = ConfigManager.DROCUMResource;

            m_LblTitle.Text = appSetting["CalibrationOfMeasurement_Lbl_Title"];
            // Puts the tips header first, then each numbered tip on its own line, indented by two
            // spaces.
            m_LblTips.Text = string.Format("{0}{1}  {2}{3}  {4}{5}  {6}"
                ,appSetting["CalibrationOfMeasurement_Lbl_Tips"], Environment.NewLine
                ,appSetting["CalibrationOfMeasurement_Lbl_Tips_1"],Environment.NewLine
                ,appSetting["CalibrationOfMeasurement_Lbl_Tips_2"],Environment.NewLine
                ,appSetting["CalibrationOfMeasurement_Lbl_Tips_3"]);
            m_LblCalibratedLength.Text = appSetting["CalibrationOfMeasurement_Lbl_CalibratedLength"];
            m_BtnCalibrate.Text = appSetting["CalibrationOfMeasurement_Btn_Calibrate"];
            m_BtnClose.Text = appSetting["CalibrationOfMeasurement_Btn_Close"];
        }

        private void m_BtnCalibrate_Click(object sender, EventArgs e)
        {
            if (OnMeasurementCalibration != null)
            {
                var valid = OnMeasurementCalibration(m_TxtCalibratedLength.Text);
                // A false result leaves the window open so the user can correct the length, and
                // skips the completed callback and the close.
                if (!valid) return;

                if (OnMeasurementCalibrationCompleted != null)
                {
                    OnMeasurementCalibrationCompleted();
                }
            }
            // Also reached when no calibration handler is set, so the window closes without
            // calibrating.
            CloseWindow();
        }

        private void m_BtnClose_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        #endregion Event Handler
    }
}
