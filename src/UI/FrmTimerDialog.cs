/*
 * Shows a borderless, topmost modal message box whose OK button stays disabled while a one-second
 * timer counts down on its caption, then enables it. A caller gets a form from Instance and calls
 * ShowWindow, which wires the resources, formats the message, hides any modal forms that MsgBox is
 * tracking and blocks in ShowDialog. Timer ticks run on the UI thread and update the button.
 * Clicking OK, or pressing Enter once the button is enabled, stops the timer, closes the form and
 * raises BtnClick. The OK caption and the countdown length come from the shared resource
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Timers;
using System.Runtime.InteropServices;
using Belrorel.Library.MiniControl;
using System.Drawing;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.MVC;

namespace Belrorel.Library.MVC.UI
{
    public partial class FrmTimerDialog :MiniForm
    {
        private const string strLogSource = "MVC.UI.FrmTimerDialog";  //Log&Trace的來源

        /// <summary>
        /// AppBar 相關常數。
        /// </summary>
        public const int ABS_ALWAYSONTOP = 0x2;
        public const int ABS_AUTOHIDE = 0x1;
        public const int ABS_BOTH = 0x3;
        public const int ABM_ACTIVATE = 0x6;
        public const int ABM_GETSTATE = 0x4;
        public const int ABM_GETTASKBARPOS = 0x5;
        public const int ABM_NEW = 0x0;
        public const int ABM_QUERYPOS = 0x2;
        public const int ABM_SETAUTOHIDEBAR = 0x8;
        public const int ABM_SETSTATE = 0xa;

        /// <summary>
        /// 事件和委派。
        /// </summary>
        public event Action<object> BtnClick;

        /// <summary>
        /// 外部函式的宣告。
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CloseHandle(IntPtr hObject);
        [DllImport("shell32.dll")]
        public static extern int SHAppBarMessage(int dwmsg, ref APPBARDATA app);
        /// <summary>
        /// Field order matches the Win32 RECT, so it can sit inside APPBARDATA when that struct is
        /// passed by reference to SHAppBarMessage.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        /// <summary>
        /// Sequential fields laid out for SHAppBarMessage; the window handle is held as an int
        /// because FindWindow returns an int here.
        /// </summary>
        public struct APPBARDATA
        {
            public int cbSize;
            public int hwnd;
            public int uCallbackMessage;
            public int uEdge;
            public RECT rc;
            public int lParam;
        }

        /// <summary>
        /// 變數。
        /// </summary>
        private static AppSettingClass dr = null;  //多國語系字典檔
        private static FrmTimerDialog _instance = null; //singleton物件
        private static readonly object _lockShow = new object();    //用於Lock的備用物件

        private System.Timers.Timer m_timer;   //計時器物件
        private int timerCount = 10; //計時器時間基數

        /// <summary>
        /// 屬性值。
        /// </summary>
        public static FrmTimerDialog Instance
        {
            // Every read builds and returns a new form. If construction throws, the error is
            // logged and the form from the previous read is returned, which is null on the first
            // read.
            get
            {
                try
                {
                    _instance = new FrmTimerDialog();  //建立新實體
                }
                catch (Exception ex)
                {
                    Loggers.LogForException.info(ex.Message, strLogSource);  //Log它
                }
                return _instance;
            }
        }

        /// <summary>
        /// 建構子及解構子。
        /// </summary>
        public FrmTimerDialog()
        {
            InitializeComponent();
            // The dictionary is stored in a static field, so every instance shares the one most
            // recently fetched.
            dr = ConfigManager.DROCUMResource; //取得字典實體
            m_LblTitle.BackColor = Color.Transparent; //使Title的背景透明
            m_LblMsgComment.BackColor = Color.Transparent; //使Comment的背景透明
            m_BtnOK.Text = dr["MsgBox_Ok"];  //設定OK按鈕上的文字
            this.KeyPress += new KeyPressEventHandler(FrmTimerDialog_KeyPress); //將form 的 KeyPress事件掛勾到OnKeyPress

        }
        ~FrmTimerDialog()
        {
            GC.Collect();
        }

        /// <summary>
        /// 公開函數/事件。
        /// </summary>
        private static void DisposeExistInstance()
        {
            List<Form> existForm = new List<Form>();
            // Forms are gathered first and closed afterwards, because closing them inside the loop
            // would change Application.OpenForms while it is being enumerated.
            foreach (Form frm in Application.OpenForms)
            {
                bool isClass = ((frm.Modal && !frm.IsDisposed) && frm.Name.TrimEqualNoCase("FrmTimerDialog"));
                if (isClass)
                {
                    existForm.Add(frm);
                }
            }
            existForm.ForEach(frm =>
            {
                frm.Hide();
                frm.Close();
                frm.Dispose();
            });
        }
        /// <summary>
        /// The caller is blocked in ShowDialog until the form closes. Any exception, including a
        /// non-numeric countdown resource, is logged, and in that case the dialog never appears.
        /// </summary>
        public void ShowWindow(IWin32Window parent, string title, string msg, Action<object> btnEvent = null, params string[] values)
        {
            try
            {
                if (btnEvent != null)
                {
                    BtnClick += btnEvent; //掛上對外委派事件
                }
                InitRes(title); //初始化介面上資源
                InitMsg(msg, values);  //設定Msg Comment
                //如果存在Modal的表單, 則將來源視窗先隱藏
                if (MsgBox.ModalFormStack.Count > 0) 
                {
                    MsgBox.HideExistModalForm();
                }
                this.TopMost = true; //強制設定為最上層顯示
                this.Opacity = 100; //先以clear的姿態顯示本form
                if (parent != null)
                {
                    this.ShowDialog(parent);
                }
                else 
                {
                    this.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.info(ex.Message, strLogSource);  //Log它
            }
        }

        private void InitRes(string title)
        {
            m_BtnOK.Enabled = false;
            m_BtnOK.Click +=new EventHandler(m_BtnOK_Click);
            m_LblTitle.Text = title;   //設定標題
            // When the resource is empty the countdown defaults to ABM_SETSTATE, which is 0xa,
            // that is 10.
            this.timerCount = string.IsNullOrEmpty(dr["FrmTimerDialog_CountDownTime"]) ? ABM_SETSTATE : Convert.ToInt32(dr["FrmTimerDialog_CountDownTime"]);
            m_timer = new System.Timers.Timer();   //產生計時物件
            m_timer.Interval = 1000;  //1000毫秒=1秒
            // With SynchronizingObject set, Elapsed is marshalled onto the form's thread, so the
            // handler can change m_BtnOK safely.
            m_timer.SynchronizingObject = this; //在UI執行緒上觸發Elapsed
            m_timer.Elapsed += new ElapsedEventHandler(m_timer_Elapsed); //掛一個事件進去，當計時時間到，所要觸發的動作


            m_timer.Start();
        }

        private void InitMsg(string msg, params string[] values)
        {
            // string.Format runs only when values are given, so a message containing braces but no
            // values is shown exactly as written.
            int paramLength = (values == null) ? 0 : values.Count();
            if (paramLength > 0)
            {
                m_LblMsgComment.Text = string.Format(msg, values);  //設定Msg Comment
            }
            else
            {
                m_LblMsgComment.Text = msg;  //設定Msg Comment
            }
        }

        private void m_BtnOK_Click(object sender, EventArgs e)
        {
            // Closing the timer first stops any further ticks from touching the button. Since this
            // is a modal form, Close ends ShowDialog, and BtnClick is then raised with a fresh
            // placeholder object.
            m_timer.Close();
            this.Close();
            if (this.BtnClick != null)
            {
                BtnClick(new object()); //觸發對外委派式事件            
            }
        }

        private void FrmTimerDialog_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Enter is ignored until the countdown has enabled the button.
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (m_BtnOK.Enabled)
                {
                    this.m_BtnOK_Click(null, null);
                }
            }

        }

        private void m_timer_Elapsed(object sender, EventArgs e)
        {
            m_BtnOK.Enabled = false;
            m_BtnOK.Text = string.Format("{0}({1})", dr["MsgBox_Ok"], timerCount.ToString());
            // Post-decrement means the value shown is checked before it drops. Starting from 10,
            // the ticks show OK(10) down to OK(0), and on that eleventh tick 0 equals ABM_NEW, so
            // the timer stops and the plain caption comes back.
            if (timerCount-- == ABM_NEW)
            {
                m_timer.Stop();
                m_BtnOK.Enabled = true;
                m_BtnOK.Text = dr["MsgBox_Ok"];
            }
        }

        /// <summary>
        /// Looks up the taskbar window by its class name and sends ABM_SETSTATE with lParam
        /// ABS_AUTOHIDE, which switches the taskbar to auto-hide.
        /// </summary>
        private void HiddenTaskBar()
        {
            APPBARDATA abar = new APPBARDATA();
            abar.hwnd = FindWindow("Shell_TrayWnd", "");
            abar.lParam = ABS_AUTOHIDE;
            SHAppBarMessage(ABM_SETSTATE, ref abar);
        }

    }
}
