/*
 * Shows warning or error text in a dialog form: the mediator binds to the form's text box, close
 * button and layout panel, then waits for NT_WarningError notifications. Each notification body is
 * passed with the form through CommonMethods.Instance.Invoke to ReceiveWarningError, which
 * replaces the text and scrolls to the bottom.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Belrorel.Library.DataModel;

using Belrorel.Library.MiniControl;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Belrorel.Library.CommonLib;
using Console = System.Console;

namespace Belrorel.Library.MVC.UI {
  internal class FrmWarningErrorMediator : Mediator {
        #region Constructor and Init

        /// <summary>
        /// Looks up each control by name through all nested children; indexing [0] throws if a name
        /// is not found, so the form must contain all three controls before this mediator is built.
        /// </summary>
        public FrmWarningErrorMediator(string mediatorName, Form frm) : base(mediatorName, frm) {
            m_TxtWarningErrorContent = (MiniTextBox)frm.Controls.Find("m_TxtWarningErrorContent", true)[0];

            m_BtnClose = (MiniButton)frm.Controls.Find("m_BtnClose", true)[0];
            m_BtnClose.Click += BtnClose_Click;

            m_TlpMain = (MiniTableLayoutPanel)frm.Controls.Find("m_TlpMain", true)[0];
            m_TlpMain.MouseDown += TlpMain_MouseDown;
        }

        private void BtnClose_Click(object sender, EventArgs e) {
            MyPage.Close();
        }

        private void TlpMain_MouseDown(object sender, MouseEventArgs e) {
            CommonMethods.Instance.SetDialogMovable(MyPage.Handle);
        }

        #endregion

        #region Notification handle

        public override IList<string> ListNotificationInterests() {
            return new List<string>() { "NT_WarningError" };
        }

        public override void HandleNotification(INotification notification) {
            switch (notification.Name) {
                case "NT_WarningError":
                    CommonMethods.Instance.Invoke(MyPage, ReceiveWarningError, notification.Body);
                    break;
            }
        }

        #endregion

        #region Private method

        private void ReceiveWarningError(object body) {
            try {
                // A body that is not a string becomes null and clears the box; new text replaces
                // the old rather than appending to it.
                m_TxtWarningErrorContent.Text = body as string;
                // Sends WM_VSCROLL with SB_BOTTOM so the last line of the text stays in view.
                Win32.SendMessage(m_TxtWarningErrorContent.Handle, Win32.WM_VSCROLL, (IntPtr)Win32.SB_BOTTOM, IntPtr.Zero);
            } catch (Exception ex) {
                // Failures are logged under strLogSource instead of being thrown back to the
                // sender of the notification.
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        #endregion

        #region Private property

        private Form MyPage { get { return ViewComponent as Form; } }

        #endregion

        private const string strLogSource = "DROC.WarningError";

        private readonly MiniTextBox m_TxtWarningErrorContent = null;
        private readonly MiniButton m_BtnClose = null;
        private readonly MiniTableLayoutPanel m_TlpMain = null;
    }
}
