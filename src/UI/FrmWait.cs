/*
 * Shows a single shared, borderless wait dialog with a message and a progress bar that loops. The
 * wait form is created lazily under a lock and sized from system configuration. ShowWindow blocks
 * its caller in ShowDialog while another thread updates the text or bar and finally calls
 * CloseWindow. The volatile flags let CloseWindow wait until the dialog has either appeared or its
 * show call has ended before closing it.
 */
using System;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI
{
    public partial class FrmWait : MiniForm
    {
        #region Fields

        private static readonly object _lockObj = new object();

        /// <summary>
        /// Only the Instance getter calls this constructor; int.Parse throws if either configured
        /// size is not an integer.
        /// </summary>
        FrmWait()
        {
            InitializeComponent();
            Width = int.Parse(ConfigManager.SystemConfig["WaitDialog_Width"]);
            Height = int.Parse(ConfigManager.SystemConfig["WaitDialog_Height"]);
        }

        private static FrmWait _instance = null;
        private static readonly object _lockShow = new object();
        /// <summary>
        /// Get Singleton Instance
        /// </summary>
        public static FrmWait Instance
        {
            get
            {
                // The lock keeps concurrent first accesses from building two forms; CloseWindow
                // resets _instance so the next access builds a fresh one.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new FrmWait();
                        _instance.Name = "frmWait";
                        _instance.Tag = false;
                    }
                    return _instance;
                }
            }
        }

        private volatile bool mFrmShownUp;
        private volatile bool mShowEnded;

        public void ShowWindow(IWin32Window owner, string strProcessInfo)
        {
            try
            {
                // Cleared before showing so a CloseWindow call made now keeps waiting instead of
                // closing a form that is not yet displayed.
                mShowEnded = false;
                lock (_lockShow)
                {
                    Instance.SetProcessInfo(strProcessInfo);
                    m_PbImageOperation.Value = 0;
                    // The MsgBox stack is updated before ShowDialog because ShowDialog blocks
                    // until the form closes.
                    MsgBox.HideExistModalForm();
                    MsgBox.ModalFormStack.Push(Instance);
                        Instance.VisibleChanged += Instance_Shown;
                    Instance.ShowDialog(owner);
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.info("FrmWait shown failed:"+ex.ToString(),"FrmWait");
            }
            finally
            {
                // Set even if ShowDialog throws, so a waiting CloseWindow is released.
                mShowEnded = true;
            }
        }

        void Instance_Shown(object sender, EventArgs e)
        {
            // Becomes true once the dialog is displayed, releasing CloseWindow's wait.
            mFrmShownUp = Instance.Visible;
        }

        public void SetProcessInfo(string strProcessInfo)
        {
                m_LblComment.Text = strProcessInfo;
        }

        public void UpdateProcessValue()
        {
                    // Steps by 4 and wraps below 100, so 96 becomes 0 and the bar restarts rather
                    // than reaching Maximum.
                    m_PbImageOperation.Value =(m_PbImageOperation.Value+4)%100;
        }

        /// <summary>
        /// Close wait window
        /// </summary>
        public void CloseWindow()
        {
            try
            {
                bool blOver = false;
                // Spins until VisibleChanged has reported the form visible, or ShowWindow has
                // returned, so Close is only called once ShowDialog has displayed it or ended.
                while (!blOver)
                {
                    if (mFrmShownUp || mShowEnded)
                    {
                        blOver = true;
                        if (_instance != null)
                        {
                            _instance.Close();
                            if(MsgBox.ModalFormStack.Count>0)
                            {
                                MiniForm topForm = MsgBox.ModalFormStack.Peek();
                                // The last message box is restored only when the wait form is at
                                // the top of the modal stack.
                                if(topForm == Instance)
                                {
                                    MsgBox.ShowLastMsgBox();
                                }
                            }
                            _instance = null;
                        }
                    }
                }
            }
            catch (InvalidOperationException)
            {
                _instance = null;
            }
        }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods
    }
}
