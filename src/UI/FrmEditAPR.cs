/*
 * Shows a modal dialog for editing five numeric exposure values of a BELROREL_CURRENT_TECHNICAL
 * object and hands the edited object back through a callback. A caller takes a new form from
 * Instance and then calls ShowWindow. ShowWindow reads a workflow setting that decides whether the
 * mA and ms rows are kept, fills the boxes through InitContent and opens the dialog. Key presses
 * are filtered one character at a time. OK runs VerifyContent on each kept box, then
 * OnCommentChanged parses the text back into the object, closes the form and the virtual keyboard,
 * and calls the stored callback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;
using System.Text.RegularExpressions;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using System.Threading;

namespace Belrorel.Library.MVC.UI
{
    public partial class FrmEditAPR : Form
    {
        private static FrmEditAPR _instance;
        /// <summary>
        /// Each read closes the form from the previous read, if there is one, and creates a new
        /// form. ShowWindow shows _instance rather than this, so it expects to be called on the
        /// form most recently returned here.
        /// </summary>
        public static FrmEditAPR Instance
        {
            get
            {
                //singleton模式：如果原窗口在当前显示，则关闭原窗口
                if (_instance != null)
                {
                    _instance.Close();
                }
                _instance = new FrmEditAPR();
                return _instance;
            }
        }
        /// <summary>
        /// Holds the callback that receives the edited object. ShowWindow overwrites it with its
        /// argument, which replaces any handlers added through PostAPRChanged.
        /// </summary>
        private Action<BELROREL_CURRENT_TECHNICAL> m_APRChanged;
        public event Action<BELROREL_CURRENT_TECHNICAL> PostAPRChanged
        {
            // The combined delegate is stored only if m_APRChanged still holds the value it was
            // built from. Otherwise the loop rebuilds it from the newer value, so handlers added
            // at the same time are not lost.
            add
            {
                Action<BELROREL_CURRENT_TECHNICAL> tmp = m_APRChanged;
                Action<BELROREL_CURRENT_TECHNICAL> comparand;
                do
                {
                    comparand = tmp;
                    Action<BELROREL_CURRENT_TECHNICAL> value2 = (Action<BELROREL_CURRENT_TECHNICAL>)Delegate.Combine(comparand, value);
                    tmp = Interlocked.CompareExchange(ref this.m_APRChanged, value2, comparand);
                }
                while (tmp != comparand);
            }
            // Uses the same compare-and-swap retry as add, but removes the handler.
            remove
            {
                Action<BELROREL_CURRENT_TECHNICAL> tmp = m_APRChanged;
                Action<BELROREL_CURRENT_TECHNICAL> comparand;
                do
                {
                    comparand = tmp;
                    Action<BELROREL_CURRENT_TECHNICAL> value2 = (Action<BELROREL_CURRENT_TECHNICAL>)Delegate.Remove(comparand, value);
                    tmp = Interlocked.CompareExchange(ref this.m_APRChanged, value2, comparand);
                }
                while (tmp != comparand);
            }
        }


        BELROREL_CURRENT_TECHNICAL mCurrentTech;
        bool m_MaAndMsEditable;
        /// <summary>
        /// Captured once per form from the current thread's culture. Both the key filter and the
        /// validation pattern use it, so under a comma culture "12,5" is accepted and "12.5" is
        /// rejected.
        /// </summary>
        private string decimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        private FrmEditAPR()
        {
            InitializeComponent();
            m_TxtKV.Click += m_TxtBox_Click;
            m_TxtmA.Click += m_TxtBox_Click;
            m_TxtmAs.Click += m_TxtBox_Click;
            m_Txtms.Click += m_TxtBox_Click;
            m_TxtDAP.Click += m_TxtBox_Click;
            m_TxtKV.KeyPress += m_TxtKV_KeyPress;
            m_TxtmA.KeyPress += m_TxtKV_KeyPress;
            m_TxtmAs.KeyPress += m_TxtKV_KeyPress;
            m_Txtms.KeyPress += m_TxtKV_KeyPress;
            m_TxtDAP.KeyPress += m_TxtKV_KeyPress;
            LoadResource();
        }

        /// <summary>
        /// Lets through digits, backspace (char 8) and the culture's decimal separator. Any other
        /// key is swallowed by setting Handled, a message box is shown and focus returns to the
        /// box.
        /// </summary>
        void m_TxtKV_KeyPress(object sender, KeyPressEventArgs e)
        {
            MiniTextBox txt = sender as MiniTextBox;
            if (txt != null)
            {
                char cDecimalSeparator = char.Parse(decimalSeparator);
                if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)8 && e.KeyChar != cDecimalSeparator)
                {
                    e.Handled = true;
                    MsgBox.ShowOk(this,ConfigManager.DROCUMResource["Process_EditAPR_NotAcceptInvalidFloatNumber"], "");
                    txt.Focus();
                }
            }
        }

        private void LoadResource()
        {
            var res = ConfigManager.DROCUMResource;
            // Shows the configured unit in parentheses after the resource caption; a caption "X"
            // with unit "mGycm^2" gives "X(mGycm^2)".
            m_LblDAP.Text = string.Format("{0}({1})", res["EditAPR_Lbl_DAP"],Constants.DapUnit);
            m_LblKV.Text = res["Exam_Lbl_kVCaption"];
            m_Lblma.Text = res["Exam_Lbl_mACaption"];
            m_LblMAS.Text = res["Exam_Lbl_mAsCaption"];
            m_Lblms.Text = res["Exam_Lbl_msCaption"];
            m_BtnOK.Text = res["MsgBox_Ok"];
            m_BtnCancel.Text = res["MsgBox_Cancel"];
        }

        public void ShowWindow(Control parent, string title, BELROREL_CURRENT_TECHNICAL pCurrentTech, Action<BELROREL_CURRENT_TECHNICAL> commentChanged)
        {
            // Read on every show, before InitContent, because InitContent uses it to choose
            // between filling and removing the mA and ms rows.
            m_MaAndMsEditable = ConfigManager.WorkFlowConfig["Process_MAMS_Edit_Enable"].Ex_IsYes();
            m_LblTitle.Text = title;
            // A null argument is replaced by a new default object, so InitContent and
            // OnCommentChanged always have a target. The caller gets the edits only through the
            // callback.
            mCurrentTech = pCurrentTech ?? new BELROREL_CURRENT_TECHNICAL();
            InitContent(mCurrentTech);
            m_APRChanged = commentChanged;
            // Blocks until OK or Cancel closes the form.
            _instance.ShowDialog(parent);
        }


        /// <summary>
        /// 初始化标签数据
        /// </summary>
        /// <param name="pCurrentTech"></param>
        private void InitContent(BELROREL_CURRENT_TECHNICAL pCurrentTech)
        {
            try
            {
                if (m_MaAndMsEditable)
                {
                    // Zero (within float.Epsilon) and -1001 both show as an empty box; fmA 0 gives
                    // "" and fmA 200 gives "200".
                    m_TxtmA.Text = Math.Abs(pCurrentTech.fmA - 0) < float.Epsilon || pCurrentTech.fmA == -1001 ? string.Empty : pCurrentTech.fmA.ToString();
                    m_Txtms.Text = Math.Abs(pCurrentTech.fmS - 0) < float.Epsilon || pCurrentTech.fmS == -1001 ? string.Empty : pCurrentTech.fmS.ToString();
                }
                else
                {
                    // With mA/ms editing off, the controls of those two rows are removed instead
                    // of filled, and the form is made 150 pixels shorter.
                    m_TlpAPR.Controls.Remove(m_TxtmA);
                    m_TlpAPR.Controls.Remove(m_Txtms);
                    m_TlpAPR.Controls.Remove(m_Lblma);
                    m_TlpAPR.Controls.Remove(m_Lblms);
                    m_TlpAPR.Controls.Remove(m_PnlmA);
                    m_TlpAPR.Controls.Remove(m_Pnlms);
                    m_TlpAPR.RowStyles[m_TlpAPR.GetRow(m_Lblma)].SizeType = SizeType.Percent;
                    m_TlpAPR.RowStyles[m_TlpAPR.GetRow(m_Lblma)].Height = 0;
                    m_TlpAPR.RowStyles[m_TlpAPR.GetRow(m_Lblms)].SizeType = SizeType.Percent;
                    m_TlpAPR.RowStyles[m_TlpAPR.GetRow(m_Lblms)].Height = 0;
                    this.Height -= 150;
                }
                m_TxtmAs.Text = Math.Abs(pCurrentTech.fFMA - 0) < float.Epsilon || pCurrentTech.fFMA == -1001 ? string.Empty : pCurrentTech.fFMA.ToString();
                m_TxtKV.Text = Math.Abs(pCurrentTech.nKVP - 0) < float.Epsilon || pCurrentTech.nKVP == -1001 ? string.Empty : pCurrentTech.nKVP.ToString();
                // DAP text comes from BusinessLogic.GetDapValue, but it follows the same
                // empty-for-zero-or-minus-1001 rule as the other boxes.
                m_TxtDAP.Text = Math.Abs(pCurrentTech.fDAP - 0) < float.Epsilon || pCurrentTech.fDAP == -1001 ? string.Empty : BusinessLogic.GetDapValue(pCurrentTech.fDAP, false);
            }
            catch (Exception ex)
            {
                // An exception while filling is logged under "EditAPR", and the dialog still opens
                // with the boxes that were already set.
                Loggers.LogForException.info(ex.ToString(), "EditAPR");
            }
        }

        private void OnCommentChanged(object sender, EventArgs e)
        {
            // Empty boxes are written back as -1001 when Constants.IsHideAPR is true, and as 0
            // otherwise. Both are values that InitContent shows as empty.
            float hideValue = Constants.IsHideAPR ? -1001 : 0;
            // Both buttons are disabled first, so further clicks do nothing while the values are
            // stored and the form closes.
            m_BtnOK.Enabled = false;
            m_BtnCancel.Enabled = false;
            if (m_MaAndMsEditable)
            {
                mCurrentTech.fmA = string.IsNullOrEmpty(m_TxtmA.Text) ? hideValue : float.Parse(m_TxtmA.Text);
                mCurrentTech.fmS = string.IsNullOrEmpty(m_Txtms.Text) ? hideValue : float.Parse(m_Txtms.Text);
            }
            mCurrentTech.fFMA = string.IsNullOrEmpty(m_TxtmAs.Text) ? hideValue : float.Parse(m_TxtmAs.Text);
            mCurrentTech.nKVP = string.IsNullOrEmpty(m_TxtKV.Text) ? hideValue : float.Parse(m_TxtKV.Text);
            // The DAP entry is in the configured unit and is converted to dGycm^2 before it is
            // stored.
            mCurrentTech.fDAP = string.IsNullOrEmpty(m_TxtDAP.Text) ? hideValue : GetDapInDgycm2(float.Parse(m_TxtDAP.Text));
            // The form closes and the keyboard hides before the callback is called with the
            // updated object.
            _instance.Close();
            VirtualKeyboardManager.Close();
            if (m_APRChanged != null)
            {
            	m_APRChanged(mCurrentTech);
            }
        }
        /// <summary>
        /// Scales a value given in Constants.DapUnit to dGycm^2, rounded to Constants.DapPrecision
        /// digits. Units not listed fall to default and are only rounded. For example, 250 in
        /// "mGycm^2" gives 2.5, and 25 in "uGym^2" gives 2.5.
        /// </summary>
        public float GetDapInDgycm2(float fDap)
        {
            float dose = 0;
            switch (Constants.DapUnit.Trim())
            {
                default:
                case "dGycm^2":
                    dose = (float)Math.Round(fDap, Constants.DapPrecision);
                    break;
                case "uGym^2":
                    dose = (float)Math.Round(fDap / 10, Constants.DapPrecision);
                    break;
                case "mGycm^2":
                    dose = (float)Math.Round(fDap / 100, Constants.DapPrecision);
                    break;
            }
            return dose;
        }

        private void m_BtnOK_Click(object sender, EventArgs e)
        {
            if (m_MaAndMsEditable)
            {
                // The && chain stops at the first invalid box, so only one message appears and
                // that box gets focus. The values are stored only when every checked box passes.
                if (VerifyContent(m_TxtKV) && VerifyContent(m_TxtmAs) && VerifyContent(m_TxtmA) && VerifyContent(m_Txtms) && VerifyContent(m_TxtDAP))
                {
                    OnCommentChanged(m_BtnOK, null);
                }
            }
            else
            {
                if (VerifyContent(m_TxtKV) && VerifyContent(m_TxtmAs) && VerifyContent(m_TxtDAP))
                {
                    OnCommentChanged(m_BtnOK, null);
                }
            }
        }

        /// <summary>
        /// Closes without changing mCurrentTech and without calling the callback.
        /// </summary>
        private void m_BtnCancel_Click(object sender, EventArgs e)
        {
            _instance.Close();
            VirtualKeyboardManager.Close();
        }

        private void m_TxtBox_Click(object sender, EventArgs e)
        {
            var commentTxtBox = sender as MiniTextBox;
            if (commentTxtBox != null)
            {
                // Places the keyboard in screen coordinates from the OK button's bottom edge to
                // the bottom of the primary screen's working area, across the full width.
                var p = m_BtnOK.PointToScreen(new Point(0, m_BtnOK.Height));
                VirtualKeyboardManager.Display(this,0, p.Y, Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height - p.Y, commentTxtBox);
            }
        }

        private bool VerifyContent(MiniTextBox pTxtBox)
        {
            bool ret = false;
            // Accepts a whole number without a leading zero ("7", "25"), a single digit, separator
            // and digits ("0.5", "3.5"), or one to nine followed by at least two more digits with
            // an optional separator ("12.5", "123"). "0", "05" and "10." are rejected.
            string numPattern = string.Format(@"(^[1-9]\d+{0}?\d+$)|(^\d{0}\d+$)|(^[1-9]\d*$)", Regex.Escape(decimalSeparator));
            // An empty box counts as valid; OnCommentChanged then stores the hide value for it.
            if (!string.IsNullOrEmpty(pTxtBox.Text))
            {
                if (!Regex.IsMatch(pTxtBox.Text, numPattern))
                {
                    ret = false;
                    MsgBox.ShowOk(this,ConfigManager.DROCUMResource["Process_EditAPR_NotAcceptInvalidFloatNumber"], "");
                    pTxtBox.Focus();
                }
                else
                {
                    ret = true;
                }
            }
            else
            {
                ret = true;
            }
            return ret;
        }
    }
}
