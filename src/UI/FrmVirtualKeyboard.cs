/*
 * An on-screen keyboard form with one shared instance that sends key events to whichever window
 * has focus through keybd_event, and keeps itself from being activated so that focus never moves
 * to it. Each key button carries a Keys value in Tag, set by InitTag, which the click handlers
 * send as a press and release. The Shift, Ctrl and Alt buttons only toggle a Hot flag, and
 * BtnVk_Click reads these flags to wrap the next key in modifier down and up events. A 50 ms timer
 * copies the system Caps Lock state onto the Caps Lock button and the letter captions. Display
 * shows the shared instance, and CloseWindow closes it and clears the reference, so the next
 * Instance access builds a new form.
 */
#region

using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.MiniControl;

#endregion

namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    ///  虚拟键盘（使用单例模式）
    /// </summary>
    public partial class FrmVirtualKeyboard : MiniForm, IVirtualKeyboard
    {
        /// <summary>
        /// 实例是否显示
        /// </summary>
        private readonly bool IsShowKeyBoard = ConfigManager.WorkFlowConfig["VirtualKeyBoard_Show"].Ex_IsYes();
        /// <summary>
        /// 定时器，监测小写开关键（CapsLock）状态
        /// </summary>
        private readonly Timer m_WatchCapsLockTimer;
        /// <summary>
        /// Null until Instance is first read, and set back to null by CloseWindow; a disposed
        /// instance is also replaced on the next Instance access.
        /// </summary>
        private static volatile FrmVirtualKeyboard _instance;
        /// <summary>
        ///  构造函数
        /// </summary>
        private FrmVirtualKeyboard()
        {
            // InitTag must follow InitializeComponent because it writes Tag on the buttons the
            // designer creates.
            InitializeComponent();
            InitTag();
            // The timer starts in the constructor, so Caps Lock polling runs from creation until
            // FormClosing disposes it, even while the form is hidden.
            m_WatchCapsLockTimer = new Timer { Interval = 50 };
            m_WatchCapsLockTimer.Tick += WatchCapsLockTimer_Tick;
            m_WatchCapsLockTimer.Start();
        }
        /// <summary>
        /// 单例实例
        /// </summary>
        public static FrmVirtualKeyboard Instance
        {
            get
            {
                // Holding the lock across the check and the creation keeps two threads from each
                // building a form.
                lock (_lockObj)
                {
                    // The IsDisposed check means a form that was closed and disposed without going
                    // through CloseWindow is still rebuilt instead of returned.
                    if (_instance == null || _instance.IsDisposed)
                    {
                        _instance = new FrmVirtualKeyboard();
                    }
                    return _instance;
                }
            }
        }
        /// <summary>
        ///  显示窗体
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="sender"></param>
        public void Display(Form parent, int left, int top, int width, int height, object sender)
        {
            // IsShowKeyBoard comes from the "VirtualKeyBoard_Show" workflow setting, read once
            // when the instance is built. If the keyboard is already visible the call does
            // nothing, so a second Display with new coordinates neither moves nor resizes it.
            if (Instance.IsShowKeyBoard && !IsShown())
            {
                Instance.Left = left;
                Instance.Top = top;
                Instance.Width = width;
                Instance.Height = height;
                // 显示界面
                ShowWindow(parent);
                // 激活成焦点
                var ctrl = sender as Control;
                // Focus goes back to the calling control so the injected keys land there and not
                // on the keyboard.
                if (ctrl != null)
                {
                    ctrl.Focus();
                }
            }
        }
        /// <summary>
        ///  关闭窗体
        /// </summary>
        public void CloseWindow()
        {
            // Close raises FormClosing, which disposes the timer. Clearing the field makes IsShown
            // return false and makes Instance build a new form on the next access.
            if (_instance != null)
            {
                _instance.Close();
                _instance = null;
            }
        }
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The base handler runs first and only its result is overwritten, so a mouse click on
            // the keyboard does not activate it and the target window keeps focus.
            if (m.Msg == 0x0021) // WM_MOUSEACTIVATE
            {
                m.Result = (IntPtr)3; // MA_NOACTIVATE
            }
        }
        /// <summary>
        /// 防止激活窗体操作
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                const int WS_EX_NOACTIVATE = 0x08000000;
                var cp = base.CreateParams;
                // ExStyle is assigned, not OR-ed, so WS_EX_NOACTIVATE replaces any extended styles
                // the base class set.
                cp.ExStyle = WS_EX_NOACTIVATE;
                return cp;
            }
        }
        /// <summary>
        ///  普通按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnVk_Click(object sender, EventArgs e)
        {
            var button = sender as MiniButton;
            if (button == null)
            {
                return;
            }
            // Tag holds the Keys value set in InitTag, and only its low byte is passed to
            // keybd_event as the virtual-key code.
            int vk = (int)button.Tag;
            // When the "Forbid_EnterWindows" system setting is on and Alt is toggled, the key is
            // swallowed and all three modifiers are cleared. Alt+Tab, for example, sends nothing
            // and leaves Alt off.
            if (ConfigManager.SystemConfig["Forbid_EnterWindows"].Ex_IsYes() && m_BtnVkAlt.Hot)
            {
                // 如果按下Alt键，则不进行任何操作
                m_BtnVkAlt.Hot = !m_BtnVkAlt.Hot;
                m_BtnVkCtrl.Hot = false;
                m_BtnVkShift.Hot = false;
                return;
            }
            // keybd_event takes flag 0 for key-down and 0x2 for key-up. Modifiers go down in the
            // order Shift, Ctrl, Alt before the key, and come up after it.
            if (m_BtnVkShift.Hot)
            {
                // Simulate the key being pressed.
                Win32Api.keybd_event((byte)Keys.ShiftKey, 0, 0x0, UIntPtr.Zero);
            }
            if (m_BtnVkCtrl.Hot)
            {
                // Simulate the key being pressed.
                Win32Api.keybd_event((byte)Keys.ControlKey, 0, 0x0, UIntPtr.Zero);
            }
            if (m_BtnVkAlt.Hot)
            {
                // Simulate the key being pressed.
                Win32Api.keybd_event((byte)Keys.Menu, 0, 0x0, UIntPtr.Zero);
            }
            // Simulate a key press.
            Win32Api.keybd_event((byte)vk, 0, 0x0, UIntPtr.Zero);
            // Simulate a key release.
            Win32Api.keybd_event((byte)vk, 0, 0x2, UIntPtr.Zero);
            // Shift stays Hot after use and stays on until clicked again. Ctrl and Alt are cleared
            // below, so each applies to one key only.
            if (m_BtnVkShift.Hot)
            {
                // Simulate the key being released.
                Win32Api.keybd_event((byte)Keys.ShiftKey, 0, 0x2, UIntPtr.Zero);
            }
            if (m_BtnVkCtrl.Hot)
            {
                // Simulate the key being released.
                Win32Api.keybd_event((byte)Keys.ControlKey, 0, 0x2, UIntPtr.Zero);
                m_BtnVkCtrl.Hot = false;
            }
            if (m_BtnVkAlt.Hot)
            {
                // Simulate the key being released.
                Win32Api.keybd_event((byte)Keys.Menu, 0, 0x2, UIntPtr.Zero);
                m_BtnVkAlt.Hot = false;
            }
        }
        /// <summary>
        ///  Ctrl、Alt、Shift按下之后，按键变色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnVkShift_Click(object sender, EventArgs e)
        {
            // Flips Hot on whichever button raised the event. BtnVk_Click reads Hot on the Shift,
            // Ctrl and Alt buttons to decide which modifiers to send.
            var button = sender as MiniButton;
            if (button != null)
            {
                button.Hot = !button.Hot;
            }
        }
        /// <summary>
        ///  小写锁定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnVkCapsLock_Click(object sender, EventArgs e)
        {
            // A full press and release toggles the system Caps Lock state. The button and the
            // letter captions follow on the next timer tick, not here.
            Win32Api.keybd_event((byte)Keys.CapsLock, 0x45, 0x1 | 0x0, (UIntPtr)0);
            Win32Api.keybd_event((byte)Keys.CapsLock, 0x45, 0x1 | 0x2, (UIntPtr)0);
        }
        /// <summary>
        ///  中英文切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnVkIME_Click(object sender, EventArgs e)
        {
            // Ctrl goes down before Space and comes up after it, so the target sees the Ctrl+Space
            // chord.
            Win32Api.keybd_event((byte)Keys.ControlKey, 0, 0, UIntPtr.Zero);
            Win32Api.keybd_event((byte)Keys.Space, 0, 0, UIntPtr.Zero);

            Win32Api.keybd_event((byte)Keys.Space, 0, 2, UIntPtr.Zero);
            Win32Api.keybd_event((byte)Keys.ControlKey, 0, 2, UIntPtr.Zero);
        }

        /// <summary>
        ///  光标方向键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnVkLeft_Click(object sender, EventArgs e)
        {
            // Sends only the arrow key from Tag; the Shift, Ctrl and Alt flags are neither applied
            // nor cleared here.
            var button = sender as MiniButton;
            if (button != null)
            {
                int vk = (int)button.Tag;
                Win32Api.keybd_event((byte)vk, 0, 0x0, UIntPtr.Zero);
                Win32Api.keybd_event((byte)vk, 0, 0x2, UIntPtr.Zero);
            }
        }
        /// <summary>
        /// 关闭虚拟键盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnVkClose_Click(object sender, EventArgs e)
        {
            // Goes through CloseWindow so the shared reference is cleared as well as the form
            // closed.
            CloseWindow();
        }
        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmVirtualKeyboard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 释放定时器
            m_WatchCapsLockTimer.Dispose();
        }
        /// <summary>
        ///  显示窗口
        /// </summary>
        /// <param name="parent"></param>
        private static void ShowWindow(Form parent)
        {
            // The timer handler runs between Show and the second FreezePainting call, so any
            // caption change happens inside the frozen span.
            CommonMethods.FreezePainting(Instance, true);
            // Manual start position keeps the Left and Top values set in Display; Show(parent)
            // makes the keyboard an owned window of parent.
            Instance.StartPosition = FormStartPosition.Manual;
            Instance.Show(parent);
            // 手动调用一次监测定时器事件，将大小写锁定状态正确设定
            Instance.WatchCapsLockTimer_Tick(null, null);
            CommonMethods.FreezePainting(Instance, false);
        }
        /// <summary>
        ///  窗口是否显示
        /// </summary>
        /// <returns></returns>
        private static bool IsShown()
        {
            // Reports the real window visibility for the stored instance, and false once
            // CloseWindow has cleared it.
            return _instance != null && Win32Api.IsWindowVisible(_instance.Handle.ToInt32());
        }

        /// <summary>
        ///  监视小写状态（和计算机的状态一致）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WatchCapsLockTimer_Tick(object sender, EventArgs e)
        {
            // Console.CapsLock reads the current system toggle state, so Caps Lock changes from a
            // physical keyboard are picked up too.
            bool bCapsLock = Console.CapsLock;
            if (m_BtnVkCapsLock != null)
            {
                // The captions are rewritten only when the state differs from the button, so most
                // 50 ms ticks do nothing.
                if (m_BtnVkCapsLock.Hot != bCapsLock)
                {
                    CommonMethods.FreezePainting(this, true);
                    m_BtnVkCapsLock.Hot = bCapsLock;
                    // x + 64 maps 1..26 to character codes 65..90, that is 'A' to 'Z'; for x = 1
                    // this gives 'A', and Find then looks for "m_BtnVkA".
                    var list = Enumerable.Range(1, 26).Select(x => Convert.ToChar(x + 64)).ToList();
                    list.ForEach(a =>
                                     {
                                         // Find searches nested controls by Name, so each letter
                                         // button's Name must equal "m_BtnVk" plus its uppercase
                                         // letter; a letter with no match is skipped.
                                         var ctrls = Controls.Find("m_BtnVk" + a, true);
                                         if (ctrls.Length > 0)
                                         {
                                             ctrls[0].Text = bCapsLock ? ctrls[0].Text.ToUpperInvariant() : ctrls[0].Text.ToLowerInvariant();
                                         }
                                     }
                        );
                    CommonMethods.FreezePainting(this, false);
                }
            }
        }
        /// <summary>
        ///  初始化按键附加信息
        /// </summary>
        private void InitTag()
        {
            // These Tag values are read by BtnVk_Click and BtnVkLeft_Click. Close, Shift, Ctrl,
            // Alt, CapsLock and IME get no Tag here.
            m_BtnVkCaesuraSign.Tag = Keys.Oemtilde;
            m_BtnVkOne.Tag = Keys.D1;
            m_BtnVkTwo.Tag = Keys.D2;
            m_BtnVkThree.Tag = Keys.D3;
            m_BtnVkFour.Tag = Keys.D4;
            m_BtnVkFive.Tag = Keys.D5;
            m_BtnVkSix.Tag = Keys.D6;
            m_BtnVkSeven.Tag = Keys.D7;
            m_BtnVkEight.Tag = Keys.D8;
            m_BtnVkNine.Tag = Keys.D9;
            m_BtnVkZero.Tag = Keys.D0;
            m_BtnVkSubtract.Tag = Keys.OemMinus;
            m_BtnVkAdd.Tag = Keys.Oemplus;
            m_BtnVkSeperator.Tag = Keys.OemPipe;
            m_BtnVkTab.Tag = Keys.Tab;
            m_BtnVkA.Tag = Keys.A;
            m_BtnVkS.Tag = Keys.S;
            m_BtnVkD.Tag = Keys.D;
            m_BtnVkF.Tag = Keys.F;
            m_BtnVkG.Tag = Keys.G;
            m_BtnVkH.Tag = Keys.H;
            m_BtnVkJ.Tag = Keys.J;
            m_BtnVkK.Tag = Keys.K;
            m_BtnVkL.Tag = Keys.L;
            m_BtnVkSemicolon.Tag = Keys.OemSemicolon;
            m_BtnVkQuotationMark.Tag = Keys.OemQuotes;
            m_BtnVkQ.Tag = Keys.Q;
            m_BtnVkW.Tag = Keys.W;
            m_BtnVkE.Tag = Keys.E;
            m_BtnVkR.Tag = Keys.R;
            m_BtnVkT.Tag = Keys.T;
            m_BtnVkY.Tag = Keys.Y;
            m_BtnVkU.Tag = Keys.U;
            m_BtnVkI.Tag = Keys.I;
            m_BtnVkO.Tag = Keys.O;
            m_BtnVkP.Tag = Keys.P;
            m_BtnVkLBracket.Tag = Keys.OemOpenBrackets;
            m_BtnVkRBracket.Tag = Keys.OemCloseBrackets;
            m_BtnVkZ.Tag = Keys.Z;
            m_BtnVkX.Tag = Keys.X;
            m_BtnVkC.Tag = Keys.C;
            m_BtnVkV.Tag = Keys.V;
            m_BtnVkB.Tag = Keys.B;
            m_BtnVkN.Tag = Keys.N;
            m_BtnVkM.Tag = Keys.M;
            m_BtnVkComma.Tag = Keys.Oemcomma;
            m_BtnVkPeriod.Tag = Keys.OemPeriod;
            m_BtnVkQuestionMark.Tag = Keys.OemQuestion;
            m_BtnVkBackspace.Tag = Keys.Back;
            m_BtnVkEnter.Tag = Keys.Return;
            m_BtnVkDelete.Tag = Keys.Delete;
            m_BtnVkWhiteSpace.Tag = Keys.Space;
            m_BtnVkLeft.Tag = Keys.Left;
            m_BtnVkUp.Tag = Keys.Up;
            m_BtnVkRight.Tag = Keys.Right;
            m_BtnVkDown.Tag = Keys.Down;
        }

        /// <summary>
        /// Disposes only the designer's components container; the Caps Lock timer is created
        /// outside it and is disposed in FormClosing instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The letter fields are found by name in WatchCapsLockTimer_Tick, so renaming a letter
        /// button's Name breaks the caption update for that letter.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MiniTableLayoutPanel m_TlpMain;
        private MiniButton m_BtnVkOne;
        private MiniButton m_BtnVkTwo;
        private MiniButton m_BtnVkThree;
        private MiniButton m_BtnVkFour;
        private MiniButton m_BtnVkFive;
        private MiniButton m_BtnVkSix;
        private MiniButton m_BtnVkSeven;
        private MiniButton m_BtnVkEight;
        private MiniButton m_BtnVkNine;
        private MiniButton m_BtnVkZero;
        private MiniButton m_BtnVkSubtract;
        private MiniButton m_BtnVkAdd;
        private MiniButton m_BtnVkSeperator;
        private MiniButton m_BtnVkClose;
        private MiniButton m_BtnVkA;
        private MiniButton m_BtnVkS;
        private MiniButton m_BtnVkD;
        private MiniButton m_BtnVkF;
        private MiniButton m_BtnVkG;
        private MiniButton m_BtnVkH;
        private MiniButton m_BtnVkJ;
        private MiniButton m_BtnVkK;
        private MiniButton m_BtnVkL;
        private MiniButton m_BtnVkSemicolon;
        private MiniButton m_BtnVkQuotationMark;
        private MiniButton m_BtnVkWhiteSpace;
        private MiniButton m_BtnVkShift;
        private MiniButton m_BtnVkEnter;
        private MiniButton m_BtnVkQ;
        private MiniButton m_BtnVkW;
        private MiniButton m_BtnVkE;
        private MiniButton m_BtnVkR;
        private MiniButton m_BtnVkT;
        private MiniButton m_BtnVkY;
        private MiniButton m_BtnVkU;
        private MiniButton m_BtnVkI;
        private MiniButton m_BtnVkO;
        private MiniButton m_BtnVkP;
        private MiniButton m_BtnVkLBracket;
        private MiniButton m_BtnVkBackspace;
        private MiniButton m_BtnVkRBracket;
        /// <summary>
        /// Hot on this button mirrors the system Caps Lock state and is set by the timer, not by
        /// clicks.
        /// </summary>
        private MiniButton m_BtnVkCapsLock;
        private MiniButton m_BtnVkZ;
        private MiniButton m_BtnVkX;
        private MiniButton m_BtnVkC;
        private MiniButton m_BtnVkV;
        private MiniButton m_BtnVkB;
        private MiniButton m_BtnVkN;
        private MiniButton m_BtnVkM;
        private MiniButton m_BtnVkComma;
        private MiniButton m_BtnVkPeriod;
        private MiniButton m_BtnVkQuestionMark;
        private MiniButton m_BtnVkCtrl;
        private MiniButton m_BtnVkAlt;
        private MiniButton m_BtnVkTab;
        private MiniButton m_BtnVkIME;
        private MiniButton m_BtnVkLeft;
        private MiniButton m_BtnVkUp;
        private MiniButton m_BtnVkDown;
        private MiniButton m_BtnVkRight;
        private MiniButton m_BtnVkDelete;
        private MiniButton m_BtnVkCaesuraSign;
        #endregion
    }
}
