/*
 * Opens the comment dialog with the keyboard setting on and drives it from a timer that ticks
 * while ShowWindow holds the dialog open. On its first tick with a visible dialog, the timer
 * clicks the text box to bring up the keyboard, presses keys by their captions and clicks OK.
 * After ShowWindow returns, the test checks the box's text, the comment passed to the callback,
 * and that no keyboard is left visible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.UI;
using Xunit;

namespace Belrorel.Tests.Screens
{
    /// <summary>
    /// The on-screen keyboard that the comment dialog opens for its text box when the settings
    /// show it.
    /// </summary>
    public class VirtualKeyboardTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Single fails if the name is missing from the control tree or occurs more than once.
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void TheCommentDialogsKeyboardTypesIntoItsTextBoxAndClosesWithIt()
        {
            ConfigManager.SetAPPPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf") + Path.DirectorySeparatorChar);
            // The setting is put back to NO in finally, whatever the test's outcome.
            ConfigManager.WorkFlowConfig["VirtualKeyBoard_Show"] = "YES";
            string typed = null;
            string comment = null;
            Form owner = new Form();
            // A Windows Forms timer ticks on the UI thread, so its handler can work the dialog
            // from inside the dialog's own message loop.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                FrmAddComment dialog = Application.OpenForms.OfType<FrmAddComment>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                {
                    return;
                }
                // The timer is stopped before typing so that a later tick cannot type a second
                // time.
                timer.Stop();
                TextBox box = Find<TextBox>(dialog, "m_TxtDefineComment");
                // The user touches the text box.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                // OnClick is protected, so the line above invokes it through reflection. The click
                // must leave exactly one visible keyboard.
                FrmVirtualKeyboard keyboard = Application.OpenForms.OfType<FrmVirtualKeyboard>().Single(f => f.Visible);
                // Shift before h gives H, and the second Shift leaves i lowercase. Back removes
                // the x, so the box ends up holding Hi1.
                foreach (string key in new[] { "Shift", "h", "Shift", "i", "x", "Back", "1" })
                {
                    // The keys are the buttons of the keyboard's m_TlpMain layout, each found by
                    // its caption.
                    keyboard.Controls.Find("m_TlpMain", true).Single().Controls.Cast<Button>().Single(b => b.Text == key).PerformClick();
                }
                typed = box.Text;
                Find<Button>(dialog, "m_BtnOK").PerformClick();
            };
            try
            {
                owner.Show();
                timer.Start();
                FrmAddComment.Instance.ShowWindow(owner, "Comment", new List<string>(), c => comment = c);
            }
            finally
            {
                timer.Dispose();
                owner.Close();
                ConfigManager.WorkFlowConfig["VirtualKeyBoard_Show"] = "NO";
            }

            Assert.Equal("Hi1", typed);
            Assert.Equal("Hi1", comment);
            Assert.DoesNotContain(Application.OpenForms.OfType<FrmVirtualKeyboard>(), f => f.Visible);
        }
    }
}
