using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    /// Static-only modal message box. Each Show call builds a new borderless dialog, hides any
    /// other open modal message boxes and wait forms, and pushes the new dialog on a stack.
    /// Answering the dialog pops it and brings back the one beneath.
    /// </summary>
    public class MsgBox
    {
        private const string okText = "OK";
        private const string cancelText = "Cancel";
        private const string yesText = "Yes";
        private const string noText = "No";

        /// <summary>
        /// This returns the live stack, not a copy. Any change a caller makes affects which dialog
        /// ShowLastMsgBox pops and brings back.
        /// </summary>
        public static Stack<MiniForm> ModalFormStack
        {
            get { return mMsgFormStack; }
        }

        private static Stack<MiniForm> mMsgFormStack = new Stack<MiniForm>();
        private static readonly object _lockObj = new object();
        private static readonly object _lockShow = new object();

        static MsgBox()
        { }

        /// <summary>
        /// The private constructor prevents instances, since every member is static.
        /// </summary>
        private MsgBox()
        { }

        ~MsgBox()
        { }

        private static MiniForm Instance
        {
            get
            {
                lock (_lockObj)
                {
                    // Each get builds a new form, because this local is null on every call. Two
                    // reads of Instance give two different windows, so the Show methods read it
                    // once and keep the reference.
                    MiniForm _MiniForm = null;
                    if (_MiniForm == null)
                    {
                        _MiniForm = new MiniForm
                        {
                            Name = "frmMsgBox",
                            TopLevel = true,
                            ControlBox = false,
                            FormBorderStyle = FormBorderStyle.None,
                            StartPosition = FormStartPosition.CenterScreen,
                            MaximizeBox = false,
                            ShowInTaskbar = false,
                            Width = int.Parse(ConfigManager.SystemConfig["MsgBox_Width"]),
                            Height = int.Parse(ConfigManager.SystemConfig["MsgBox_Height"]),
                            TopMost = true

                        };
                    }
                    return _MiniForm;
                }
            }
        }

        private static MiniTableLayoutPanel TlpMain
        {
            get
            {
                lock (_lockObj)
                {
                    // Same pattern as Instance: every read returns a new panel with its own
                    // MouseDown handler, so read it once per dialog.
                    MiniTableLayoutPanel _TlpMain = null;
                    if (_TlpMain == null)
                    {
                        _TlpMain = new MiniTableLayoutPanel
                        {
                            Dock = DockStyle.Fill,
                            Name = "m_TlpMain",
                            RowCount = 5

                        };
                        // Rows: 10-pixel top margin, the message row taking all remaining height,
                        // a 10-pixel gap, a 35-pixel button row and a 15-pixel bottom margin. For
                        // a 200-pixel-high form the message row gets 200 - 70 = 130 pixels.
                        _TlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
                        _TlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
                        _TlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
                        _TlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
                        _TlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 15f));

                        _TlpMain.MouseDown += TlpMain_MouseDown;
                    }
                    return _TlpMain;
                }
            }
        }

        private static MiniLabel LblMessage
        {
            get
            {
                lock (_lockObj)
                {
                    // Every read returns a new label, and every read of the button properties
                    // below returns a new button with its Click handler already attached.
                    MiniLabel _LblMessage = null;
                    if (_LblMessage == null)
                    {
                        _LblMessage = new MiniLabel
                        {
                            Dock = DockStyle.Fill,
                            Name = "m_LblMessage"
                        };
                    }
                    return _LblMessage;
                }
            }
        }

        private static MiniButton BtnOk
        {
            get
            {
                lock (_lockObj)
                {
                    MiniButton _BtnOk = null;
                    if (_BtnOk == null)
                    {
                        MiniButton _tempBtnOK = new MiniButton();
                        _tempBtnOK.Dock = DockStyle.Fill;
                        _tempBtnOK.Name = "m_BtnOk";
                        _tempBtnOK.Margin = new Padding(0);
                        _tempBtnOK.AutoConfig = false;
                        _tempBtnOK.BackColor = Color.Transparent;
                        _tempBtnOK.FlatStyle = FlatStyle.Flat ;
                        _tempBtnOK.FlatAppearance.BorderSize = 0;
                        _tempBtnOK.FlatAppearance.MouseDownBackColor = Color.Transparent;
                        _tempBtnOK.FlatAppearance.MouseOverBackColor = Color.Transparent;
                        _tempBtnOK.UseVisualStyleBackColor = true;   
                        _BtnOk = _tempBtnOK;
                        _BtnOk.Click += BtnOk_Click;
                    }
                    return _BtnOk;
                }
            }
        }

        private static MiniButton BtnCancel
        {
            get
            {
                lock (_lockObj)
                {
                    MiniButton _BtnCancel = null;
                    if (_BtnCancel == null)
                    {
                        MiniButton _tempBtnCancel = new MiniButton();
                        _tempBtnCancel.Dock = DockStyle.Fill;
                        _tempBtnCancel.Name = "m_BtnCancel";
                        _tempBtnCancel.Margin = new Padding(0);
                        _tempBtnCancel.AutoConfig = false;
                        _tempBtnCancel.BackColor = Color.Transparent;
                        _tempBtnCancel.FlatStyle = FlatStyle.Flat;
                        _tempBtnCancel.FlatAppearance.BorderSize = 0;
                        _tempBtnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
                        _tempBtnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
                        _tempBtnCancel.UseVisualStyleBackColor = true;
                        _BtnCancel = _tempBtnCancel;
                        _BtnCancel.Click += BtnCancel_Click;
                    }
                    return _BtnCancel;
                }
            }
        }

        private static MiniButton BtnYes
        {
            get
            {
                lock (_lockObj)
                {
                    MiniButton _BtnYes = null;
                    if (_BtnYes == null)
                    {
                        MiniButton _tempBtnYes = new MiniButton();
                        _tempBtnYes.Dock = DockStyle.Fill;
                        _tempBtnYes.Name = "m_BtnYes";
                        _tempBtnYes.Margin = new Padding(0);
                        _tempBtnYes.AutoConfig = false;
                        _tempBtnYes.BackColor = Color.Transparent;
                        _tempBtnYes.FlatStyle = FlatStyle.Flat;
                        _tempBtnYes.FlatAppearance.BorderSize = 0;
                        _tempBtnYes.FlatAppearance.MouseDownBackColor = Color.Transparent;
                        _tempBtnYes.FlatAppearance.MouseOverBackColor = Color.Transparent;
                        _tempBtnYes.UseVisualStyleBackColor = true;
                        _BtnYes = _tempBtnYes;
                        _BtnYes.Click += BtnYes_Click;
                    }
                    return _BtnYes;
                }
            }
        }

        private static MiniButton BtnNo
        {
            get
            {
                lock (_lockObj)
                {
                    MiniButton _BtnNo = null;
                    if (_BtnNo == null)
                    {
                        MiniButton _tempBtnNo = new MiniButton();
                        _tempBtnNo.Dock = DockStyle.Fill;
                        _tempBtnNo.Name = "m_BtnNo";
                        _tempBtnNo.Margin = new Padding(0);
                        _tempBtnNo.AutoConfig = false;
                        _tempBtnNo.BackColor = Color.Transparent;
                        _tempBtnNo.FlatStyle = FlatStyle.Flat;
                        _tempBtnNo.FlatAppearance.BorderSize = 0;
                        _tempBtnNo.FlatAppearance.MouseDownBackColor = Color.Transparent;
                        _tempBtnNo.FlatAppearance.MouseOverBackColor = Color.Transparent;
                        _tempBtnNo.UseVisualStyleBackColor = true;
                        _BtnNo = _tempBtnNo;
                        _BtnNo.Click += BtnNo_Click;
                    }
                    return _BtnNo;
                }
            }
        }

        /// <summary>
        /// Show an form to indicate that a error has been occurred.
        /// User can press "Ok" Button to continue.
        /// </summary>
        /// <param name="text">The message to be displayed.</param>
        /// <param name="caption">The caption on the form.</param>
        /// <returns>True if the dialog was closed with "Ok".</returns>
        public static bool ShowOk(string text, string caption)
        {
            return ShowOk(null, text, caption, okText);
        }

        /// <summary>
        /// Show an form to indicate that a error has been occurred.
        /// User can press "Ok" Button to continue.
        /// </summary>
        /// <param name="text">The message to be displayed.</param>
        /// <param name="caption">The caption on the form.</param>
        /// <param name="buttonText">The text of "ok" button.</param>
        /// <returns>True if the dialog was closed with "Ok".</returns>
        public static bool ShowOk(string text, string caption, string buttonText)
        {
            return ShowOk(null, text, caption, buttonText);
        }

        /// <summary>
        /// Show an form to indicate that a error has been occurred.
        /// User can press "Ok" Button to continue.
        /// </summary>
        /// <param name="owner">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the modal dialog box.</param>
        /// <param name="text">The message to be displayed.</param>
        /// <param name="caption">The caption on the form.</param>
        /// <returns>True if the dialog was closed with "Ok".</returns>
        public static bool ShowOk(IWin32Window owner, string text, string caption)
        {
            return ShowOk(owner, text, caption, okText);
        }

        /// <summary>
        /// Show an form to indicate that a error has been occurred.
        /// User can press "Ok" Button to continue.
        /// </summary>
        /// <param name="owner">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the modal dialog box.</param>
        /// <param name="text">The message to be displayed.</param>
        /// <param name="caption">The caption on the form.</param>
        /// <param name="buttonText">The text of "ok" button.</param>
        /// <returns>True if the dialog was closed with "Ok".</returns>
        public static bool ShowOk(IWin32Window owner, string text, string caption, string buttonText)
        {
            return ShowOk(owner, text, caption, buttonText, false);
        }

        /// <summary>
        /// Show an form to indicate that a error has been occurred.
        /// User can press "Ok" Button to continue.
        /// </summary>
        /// <param name="owner">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the modal dialog box.</param>
        /// <param name="text">The message to be displayed.</param>
        /// <param name="caption">The caption on the form.</param>
        /// <param name="buttonText">The text of "ok" button.</param>
        /// <param name="pCanBeClosedAutomatically">Flag can be closed automatyically.</param>
        /// <returns>True if the dialog was closed with "Ok".</returns>
        public static bool ShowOk(IWin32Window owner, string text, string caption, string buttonText, bool pCanBeClosedAutomatically)
        {
            // The lock is held until ShowDialog returns. Monitor locks are re-entrant, so a second
            // dialog opened on the same UI thread during the modal loop still gets in and stacks.
            // A call from another thread waits until the current dialog is closed.
            lock (_lockShow)
            {
                DialogResult result = DialogResult.Cancel;

                try
                {
                    // Hiding runs before the new form opens, so only dialogs that were already
                    // shown become transparent. They stay open and modal, and ShowLastMsgBox makes
                    // them visible again once this one is answered.
                    HideExistModalForm();

                    MiniForm frmMsgBox = Instance;
                    MiniTableLayoutPanel tlpMain = TlpMain;
                    MiniLabel lblMessage = LblMessage;
                    MiniButton btnOk = BtnOk;

                    // The push comes before ShowDialog, and the matching pop happens in
                    // ShowLastMsgBox when a button is clicked or the dialog is closed
                    // automatically. That pop always removes the top entry, which is assumed to be
                    // the dialog being answered.
                    mMsgFormStack.Push(frmMsgBox);

                    frmMsgBox.Text = caption;
                    // The auto-close flag travels as a boxed bool in Tag. CloseMsg and
                    // ShowLastMsgBox read it back with ToString and Boolean.TryParse.
                    frmMsgBox.Tag = pCanBeClosedAutomatically;
                    // Enter is wired only in the OK-only layout. The handler looks up m_BtnOk in
                    // the sending form, and indexing with [0] throws if no such button exists.
                    frmMsgBox.KeyDown += Instance_KeyDown;

                    tlpMain.Controls.Clear();
                    tlpMain.ColumnStyles.Clear();
                    // Five columns: 10-pixel margins, a fixed 90-pixel column for the button, and
                    // two 50% columns that share the rest and so center it. For a 400-pixel-wide
                    // form, each percent column gets (400 - 110) / 2 = 145 pixels.
                    tlpMain.ColumnCount = 5;
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10f));

                    lblMessage.Text = text;

                    btnOk.Text = buttonText;

                    tlpMain.Controls.Add(lblMessage, 1, 1);
                    // The label spans columns 1 to 3, the full width between the margins.
                    tlpMain.SetColumnSpan(lblMessage, 3);
                    tlpMain.Controls.Add(btnOk, 2, 3);

                    frmMsgBox.Controls.Add(tlpMain);
                    Graphics graphics = lblMessage.CreateGraphics();
                    SizeF Singlesize = graphics.MeasureString(text, lblMessage.Font);
                    SizeF Sizesf = graphics.MeasureString(text, lblMessage.Font, lblMessage.Width);
                    // If wrapping the text at the label's width makes it taller than the unwrapped
                    // single measurement, the text runs over several lines and is left-aligned.
                    // Text that fits on one line is centered. For example, text 300 pixels wide in
                    // a 200-pixel label wraps to two lines and gets MiddleLeft.
                    if (Sizesf.Height > Singlesize.Height)
                        lblMessage.TextAlign = ContentAlignment.MiddleLeft;
                    else
                        lblMessage.TextAlign = ContentAlignment.MiddleCenter;
                    frmMsgBox.Update();
                    if (owner != null)
                    {
                        result = frmMsgBox.ShowDialog(owner);
                    }
                    else
                    {
                        result = frmMsgBox.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    Loggers.LogForException.info("Error occurred when initializing MsgBox: " + ex.ToString(), "MsgBox");
                }
                // The result starts as Cancel, so any failure while building or showing returns
                // false after it is logged. One example is a MsgBox_Width or MsgBox_Height value
                // that int.Parse rejects. An automatic close yields Abort and also returns false.
                return (result == DialogResult.OK);
            }
        }

        /// <summary>
        /// Handler KeyDown event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">KeyEventArgs instance.</param>
        private static void Instance_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                var frm = sender as MiniForm;
                if (frm != null)
                {
                    var btnOk = frm.Controls.Find("m_BtnOk", true)[0] as MiniButton;
                    // A null event argument is passed because the click handler only uses the
                    // sender.
                    BtnOk_Click(btnOk, null);
                }
            }
        }

        /// <summary>
        /// Show an form to indicate that a error has been occurred.
        /// User can choose to press "OK" or "Cancel" Button to stop.
        /// </summary>
        /// <param name="text">The message to be displayed.</param>
        /// <param name="caption">The caption on the form.</param>
        /// <returns>True if the dialog was closed with "OK".</returns>
        public static bool ShowOkOrCancel(string text, string caption)
        {
            return ShowOkOrCancel(null, text, caption, okText, cancelText);
        }

        /// <summary>
        /// Show an form to indicate that a error has been occurred.
        /// User can choose to press "OK" or "Cancel" Button to stop.
        /// </summary>
        /// <param name="text">The message to be displayed.</param>
        /// <param name="caption">The caption on the form.</param>
        /// <param name="okButtonText">The text of "ok" button.</param>
        /// <param name="cancelButtonText">The text of "cancel" button.</param>
        /// <returns>True if the dialog was closed with "OK".</returns>
        public static bool ShowOkOrCancel(string text, string caption, string okButtonText, string cancelButtonText)
        {
            return ShowOkOrCancel(null, text, caption, okButtonText, cancelButtonText);
        }

        /// <summary>
        /// Show an form to indicate that a error has been occurred.
        /// User can choose to press "OK" or "Cancel" Button to stop.
        /// </summary>
        /// <param name="owner">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the modal dialog box.</param>
        /// <param name="text">The message to be displayed.</param>
        /// <param name="caption">The caption on the form.</param>
        /// <returns>True if the dialog was closed with "OK".</returns>
        public static bool ShowOkOrCancel(IWin32Window owner, string text, string caption)
        {
            return ShowOkOrCancel(owner, text, caption, okText, cancelText);
        }

        /// <summary>
        /// Show an form to indicate that a error has been occurred.
        /// User can choose to press "OK" or "Cancel" Button to stop.
        /// </summary>
        /// <param name="owner">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the modal dialog box.</param>
        /// <param name="text">The message to be displayed.</param>
        /// <param name="caption">The caption on the form.</param>
        /// <param name="okButtonText">The text of "ok" button.</param>
        /// <param name="cancelButtonText">The text of "cancel" button.</param>
        /// <returns>True if the dialog was closed with "OK".</returns>
        public static bool ShowOkOrCancel(IWin32Window owner, string text, string caption, string okButtonText, string cancelButtonText)
        {
            return ShowOkOrCancel(owner, text, caption, okButtonText, cancelButtonText, false);
        }

        /// <summary>
        /// Show an form to indicate that a error has been occurred.
        /// User can choose to press "OK" or "Cancel" Button to stop.
        /// </summary>
        /// <param name="owner">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the modal dialog box.</param>
        /// <param name="text">The message to be displayed.</param>
        /// <param name="caption">The caption on the form.</param>
        /// <param name="okButtonText">The text of "ok" button.</param>
        /// <param name="cancelButtonText">The text of "cancel" button.</param>
        /// <param name="pCanBeClosedAutomatically">Flag can be closed automatically.</param>
        /// <returns>True if the dialog was closed with "OK".</returns>
        public static bool ShowOkOrCancel(IWin32Window owner, string text, string caption, string okButtonText, string cancelButtonText, bool pCanBeClosedAutomatically)
        {
            lock (_lockShow)
            {
                DialogResult result = DialogResult.Cancel;

                try
                {
                    HideExistModalForm();

                    MiniForm frmMsgBox = Instance;
                    MiniTableLayoutPanel tlpMain = TlpMain;
                    MiniLabel lblMessage = LblMessage;
                    MiniButton btnOk = BtnOk;
                    MiniButton btnCancel = BtnCancel;

                    mMsgFormStack.Push(frmMsgBox);

                    frmMsgBox.Text = caption;
                    frmMsgBox.Tag = pCanBeClosedAutomatically;

                    tlpMain.Controls.Clear();
                    tlpMain.ColumnStyles.Clear();
                    // Seven columns: margins, two fixed 90-pixel button columns, and percent
                    // columns of 30/40/30. For a 400-pixel form the remainder 400 - 200 = 200
                    // splits into 60, 80 and 60, so the buttons sit symmetrically with the wider
                    // gap between them.
                    tlpMain.ColumnCount = 7;
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90f));

                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40f));

                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10f));

                    lblMessage.Text = text;
                    btnOk.Text = okButtonText;
                    btnCancel.Text = cancelButtonText;

                    tlpMain.Controls.Add(lblMessage, 1, 1);
                    // The label spans columns 1 to 5, everything between the margins.
                    tlpMain.SetColumnSpan(lblMessage, 5);
                    tlpMain.Controls.Add(btnOk, 2, 3);
                    tlpMain.Controls.Add(btnCancel, 4, 3);

                    frmMsgBox.Controls.Add(tlpMain);
                    Graphics graphics = lblMessage.CreateGraphics();
                    SizeF Singlesize = graphics.MeasureString(text, lblMessage.Font);
                    SizeF Sizesf = graphics.MeasureString(text, lblMessage.Font, lblMessage.Width);
                    if (Sizesf.Height > Singlesize.Height)
                        lblMessage.TextAlign = ContentAlignment.MiddleLeft;
                    else
                        lblMessage.TextAlign = ContentAlignment.MiddleCenter;
                    frmMsgBox.Update();
                    if (owner != null)
                    {
                        result = frmMsgBox.ShowDialog(owner);
                    }
                    else
                    {
                        result = frmMsgBox.ShowDialog();
                    }
                }
                catch
                { }
                // An exception in the try block is swallowed without logging, and the result stays
                // Cancel, giving false.
                return (result == DialogResult.OK);
            }
        }

        /// <summary>
        /// Show MyMessageBox with Yes, No, and Cancel Buttons
        /// </summary>
        /// <param name="text">Question</param>
        /// <param name="caption">Caption</param>
        /// <returns>DialogResult of Yes, No, or Cancel</returns>
        public static DialogResult ShowYesNoCancel(string text, string caption)
        {
            return ShowYesNoCancel(null, text, caption, yesText, noText, cancelText);
        }

        /// <summary>
        /// Show MyMessageBox with Yes, No, and Cancel Buttons
        /// </summary>
        /// <param name="text">Question</param>
        /// <param name="caption">Caption</param>
        /// <param name="yesButtonText">Text to be shown on Yes button</param>
        /// <param name="noButtonText">Text to be shown on No button</param>
        /// <param name="cancelButtonText">Text to be shown on Cancel button</param>
        /// <returns>DialogResult of Yes, No, or Cancel</returns>
        public static DialogResult ShowYesNoCancel(string text, string caption, string yesButtonText, string noButtonText, string cancelButtonText)
        {
            return ShowYesNoCancel(null, text, caption, yesButtonText, noButtonText, cancelButtonText);
        }

        /// <summary>
        /// Show MyMessageBox with Yes, No, and Cancel Buttons
        /// </summary>
        /// <param name="owner">Parent Window</param>
        /// <param name="text">Question</param>
        /// <param name="caption">Caption</param>
        /// <returns>DialogResult of Yes, No, or Cancel</returns>
        public static DialogResult ShowYesNoCancel(IWin32Window owner, string text, string caption)
        {
            return ShowYesNoCancel(owner, text, caption, yesText, noText, cancelText);
        }

        /// <summary>
        /// Show MyMessageBox with Yes, No, and Cancel Buttons
        /// </summary>
        /// <param name="owner">Parent Window</param>
        /// <param name="text">Question</param>
        /// <param name="caption">Caption</param>
        /// <param name="yesButtonText">Text to be shown on Yes button</param>
        /// <param name="noButtonText">Text to be shown on No button</param>
        /// <param name="cancelButtonText">Text to be shown on Cancel button</param>
        /// <returns>DialogResult of Yes, No, or Cancel</returns>
        public static DialogResult ShowYesNoCancel(IWin32Window owner, string text, string caption, string yesButtonText, string noButtonText, string cancelButtonText)
        {
            return ShowYesNoCancel(owner, text, caption, yesButtonText, noButtonText, cancelButtonText, false);
        }

        /// <summary>
        /// Show an form to indicate that a error has been occurred.
        /// User can choose to press "Yes", "No" or "Cancel" Button to stop.
        /// </summary>
        /// <param name="owner">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the modal dialog box.</param>
        /// <param name="text">The message to be displayed.</param>
        /// <param name="caption">The caption on the form.</param>
        /// <param name="yesButtonText">The text of "yes" button.</param>
        /// <param name="noButtonText">The text of "no" button.</param>
        /// <param name="cancelButtonText">The text of "cancel" button.</param>
        /// <param name="pCanBeClosedAutomatically">Flg can be closed automatically.</param>
        /// <returns>A System.Windows.Forms.DialogResult value.</returns>
        public static DialogResult ShowYesNoCancel(IWin32Window owner, string text, string caption, string yesButtonText, string noButtonText, string cancelButtonText, bool pCanBeClosedAutomatically)
        {
            lock (_lockShow)
            {
                DialogResult result = DialogResult.Cancel;

                try
                {
                    HideExistModalForm();

                    MiniForm frmMsgBox = Instance;
                    MiniTableLayoutPanel tlpMain = TlpMain;
                    MiniLabel lblMessage = LblMessage;
                    MiniButton btnYes = BtnYes;
                    MiniButton btnNo = BtnNo;
                    MiniButton btnCancel = BtnCancel;

                    mMsgFormStack.Push(frmMsgBox);

                    frmMsgBox.Text = caption;
                    frmMsgBox.Tag = pCanBeClosedAutomatically;

                    tlpMain.Controls.Clear();
                    tlpMain.ColumnStyles.Clear();
                    // Nine columns: 290 fixed pixels (two 10-pixel margins and three 90-pixel
                    // button columns) and four 25% gaps. For a 400-pixel form the remaining 110
                    // pixels give 27.5 per gap.
                    tlpMain.ColumnCount = 9;
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
                    tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10f));

                    lblMessage.Text = text;
                    btnYes.Text = yesButtonText;
                    btnNo.Text = noButtonText;
                    btnCancel.Text = cancelButtonText;

                    tlpMain.Controls.Add(lblMessage, 1, 1);
                    // The label spans columns 1 to 7, the full width between the margins.
                    tlpMain.SetColumnSpan(lblMessage, 7);
                    tlpMain.Controls.Add(btnYes, 2, 3);
                    tlpMain.Controls.Add(btnNo, 4, 3);
                    tlpMain.Controls.Add(btnCancel, 6, 3);

                    frmMsgBox.Controls.Add(tlpMain);

                    Graphics graphics = lblMessage.CreateGraphics();
                    SizeF Singlesize = graphics.MeasureString(text, lblMessage.Font);
                    SizeF Sizesf = graphics.MeasureString(text, lblMessage.Font, lblMessage.Width);
                    if (Sizesf.Height > Singlesize.Height)
                        lblMessage.TextAlign = ContentAlignment.MiddleLeft;
                    else
                        lblMessage.TextAlign = ContentAlignment.MiddleCenter;
                    frmMsgBox.Update();

                    if (owner != null)
                    {
                        result = frmMsgBox.ShowDialog(owner);
                    }
                    else
                    {
                        result = frmMsgBox.ShowDialog();
                    }
                }
                catch
                { }
                // A failure while building or showing returns Cancel, which callers cannot tell
                // apart from the user pressing Cancel. An automatic close returns Abort.
                return result;
            }
        }

        private static void TlpMain_MouseDown(object sender, MouseEventArgs e)
        {
            // The panel's mouse capture is released first so that the move loop started below
            // receives the mouse input.
            Win32Api.ReleaseCapture();

            var tLPMain = sender as MiniTableLayoutPanel;
            if (tLPMain != null)
            {
                var form = tLPMain.FindForm();
                if (form != null)
                {
                    const int WM_SYSCOMMAND = 0x0112;
                    const int SC_MOVE = 0xF010;

                    // Sending the move system command to the form starts the window's own move
                    // loop. This lets the user drag the borderless dialog by pressing anywhere on
                    // the panel.
                    Win32Api.SendMessage(form.Handle, WM_SYSCOMMAND, SC_MOVE + 2, 0);
                }
            }
        }

        private static void BtnOk_Click(object sender, EventArgs e)
        {
            var btnOk = (MiniButton)sender;
            Form parentform = btnOk.FindForm();
            if (parentform != null)
            {
                // Setting DialogResult on a modal form closes it and makes ShowDialog return this
                // value. ShowLastMsgBox then pops this dialog from the stack and brings back the
                // one below.
                parentform.DialogResult = DialogResult.OK;
                // This is detached here because the Enter handler also ends up in this method.
                parentform.KeyDown -= Instance_KeyDown;
                // Clear the last message
                ShowLastMsgBox();
            }
        }

        private static void BtnCancel_Click(object sender, EventArgs e)
        {
            var btnOk = (MiniButton)sender;
            Form parentform = btnOk.FindForm();
            if (parentform != null)
            {
                // The same close-and-pop sequence as OK is used, with Cancel as the result. The
                // Yes and No handlers below follow it too.
                parentform.DialogResult = DialogResult.Cancel;
                // Clear the last message
                ShowLastMsgBox();
            }
        }

        private static void BtnYes_Click(object sender, EventArgs e)
        {
            var btnYes = (MiniButton)sender;
            Form parentform = btnYes.FindForm();
            if (parentform != null)
            {
                parentform.DialogResult = DialogResult.Yes;
                // Clear the last message
                ShowLastMsgBox();
            }
        }

        private static void BtnNo_Click(object sender, EventArgs e)
        {
            var btnCancel = (MiniButton)sender;
            Form parentform = btnCancel.FindForm();
            if (parentform != null)
            {
                parentform.DialogResult = DialogResult.No;
                // Clear the last message
                ShowLastMsgBox();
            }
        }

        public static void CloseMsg()
        {
            // Only the top of the stack is examined. A top entry that is null or already has a
            // result counts as answered and is popped. Otherwise its Tag decides whether it may be
            // closed automatically.
            if (mMsgFormStack.Count > 0)
            {
                try
                {
                    Form modalFrm = mMsgFormStack.Peek();
                    if (modalFrm == null || (modalFrm != null && modalFrm.DialogResult != DialogResult.None))
                    {
                        ShowLastMsgBox();
                    }
                    else
                    {
                        bool canBeClosedAutomatically = false;
                        // A missing Tag reads as false. A Tag that is not a bool string fails
                        // TryParse, and the dialog is left as it is.
                        string tag = modalFrm.Tag != null ? modalFrm.Tag.ToString() : Boolean.FalseString;
                        if (Boolean.TryParse(tag, out canBeClosedAutomatically))
                        {
                            CloseMsgBoxAutomatically(modalFrm, canBeClosedAutomatically);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Loggers.LogForException.info("Tried to close MsgBox: " + ex.ToString(), "MsgBox");
                }
            }
        }

        /// <summary>
        /// The dialog closes with Abort only when WorkFlow.Instance.PanelErrorRecovered and the
        /// dialog's own flag are both true. In every other case the dialog is made visible again. A
        /// null form is popped instead.
        /// </summary>
        private static void CloseMsgBoxAutomatically(Form modalFrm, bool canBeClosedAutomatically)
        {
            if (modalFrm != null)
            {
                if (WorkFlow.Instance.PanelErrorRecovered)
                {
                    if (canBeClosedAutomatically)
                    {
                        // Returning here skips the opacity restore for a form that is already
                        // closing.
                        modalFrm.DialogResult = DialogResult.Abort;
                        ShowLastMsgBox();
                        return;
                    }
                }

                modalFrm.Invalidate();
                // Form.Opacity accepts 0.0 to 1.0 and clamps larger values, so 100 means fully
                // opaque. It undoes the 0 set by HideExistModalForm.
                modalFrm.Opacity = 100;
            }
            else
                ShowLastMsgBox();
        }

        /// <summary>
        /// Forms are matched only by name, frmMsgBox or frmWait, and only while they are shown
        /// modally. Opacity 0 hides them without closing them, so their ShowDialog calls keep
        /// waiting.
        /// </summary>
        public static void HideExistModalForm()
        {
            foreach (Form item in Application.OpenForms)
            {
                if (item.Modal==true)
                {

                    if (item.Name.TrimEqualNoCase("frmMsgBox") || item.Name.TrimEqualNoCase("frmWait"))
                    {
                        if (!item.Name.TrimEqualNoCase("FrmTimerDialog"))
                        {
                            item.Opacity = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every matching modal form is restored at once, regardless of stack order.
        /// </summary>
        public static void ShowExistModalForm()
        {
            foreach (Form item in Application.OpenForms)
            {
                if (item.Modal==true)
                {
                    if (item.Name.TrimEqualNoCase("frmMsgBox") || item.Name.TrimEqualNoCase("frmWait"))
                    {
                        item.Opacity = 100;
                    }
                }
            }
        }

        /// <summary>
        /// Pops the top entry, taken to be the dialog just answered, then walks down the stack.
        /// Entries that are null or already answered are popped recursively until a live dialog is
        /// found or the stack is empty. The live dialog is then either closed automatically or made
        /// visible again. On an empty stack nothing happens.
        /// </summary>
        public static void ShowLastMsgBox()
        {
            try
            {
                if (mMsgFormStack.Count > 0)
                {
                    mMsgFormStack.Pop();
                    if (mMsgFormStack.Count > 0)
                    {
                        Form modalFrm = mMsgFormStack.Peek();
                        if (modalFrm == null || (modalFrm != null && modalFrm.DialogResult != DialogResult.None))
                        {
                            ShowLastMsgBox();
                        }
                        else
                        {
                            bool canBeClosedAutomatically = false;
                            string tag = modalFrm.Tag != null ? modalFrm.Tag.ToString() : Boolean.FalseString;
                            if (Boolean.TryParse(tag, out canBeClosedAutomatically))
                            {
                                CloseMsgBoxAutomatically(modalFrm, canBeClosedAutomatically);
                            }
                            else
                            {
                                modalFrm.Opacity = 100;
                                modalFrm.Invalidate();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at warning level only, so a failed pop leaves the stack as
                // it was at the point of failure.
                Loggers.LogForException.warn("Error occurred when closing MsgBox:" + ex.ToString(), "MsgBox");
            }
        }
    }
}
