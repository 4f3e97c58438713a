/*
 * Logs user operations and, while logging is on, gates input by workflow state. PreFilterMessage
 * inspects each message before dispatch. The first time message 15 arrives for each named Mini
 * text or combo box, it subscribes a lost-focus logger. It also logs left clicks and double clicks
 * on Mini buttons, list views and list boxes, and logs selected key presses using a description
 * built by KeyState. For those clicks and keys it returns true, which drops the message, when the
 * control's child form name is non-empty and does not contain WorkFlow.CurrentState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;
using System.Runtime.InteropServices;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// 消息过滤
    /// </summary>
    public class MessageFilter : Form, IMessageFilter
    {
        /// <summary>
        /// Read once when the instance is created, so later changes to Utils.Instance.LogOperation
        /// do not affect this filter; when it is false nothing is logged or blocked.
        /// </summary>
        private bool mToLogOperation = Utils.Instance.LogOperation;
        /// <summary>
        /// Form-qualified names of text and combo boxes that already have the LostFocus handler;
        /// because it is keyed by name, a second control with the same form and control name is
        /// never subscribed.
        /// </summary>
        private List<string> mTxtBoxes = new List<string>();

        public bool PreFilterMessage(ref Message m)
        {
            if (mToLogOperation)
            {
                Control control = Control.FromHandle(m.HWnd);
                if (control != null)
                {
                    MiniTextBox txtBase = control as MiniTextBox;
                    MiniComboBox cmbBase = control as MiniComboBox;
                    if (txtBase != null || cmbBase != null)
                    {
                        // Message 15 can arrive many times for one control, so the list check
                        // keeps the handler from being added more than once.
                        if (m.Msg == 15)
                        {
                            string controlName = Utils.Instance.GetParentFormName(control) + "." + control.Name;
                            if (mTxtBoxes.Contains(controlName) == false)
                            {
                                mTxtBoxes.Add(controlName);
                                control.LostFocus += new EventHandler(HandleMiniTbxLostFocus);
                            }
                        }
                    }

                    if (control is MiniButton || control is MiniListView
                        || control is MiniListBox)
                    {
                        string str = Utils.Instance.GetParentFormName(control);
                        if (m.Msg == Utils.WM_LBUTTONDOWN)
                        {
                            Utils.Instance.LogForOperation.info("Click: " + str + "." + control.Name + "(" + control.Text + ")", "Opr");
                            string parentChildFormName = Utils.Instance.GetParentChildFormName(control);
                            // Blocking only happens inside an enclosing child form: an empty name
                            // lets the click through, and a name containing the current state
                            // string, e.g. a form name holding "Exam" while the state is "Exam",
                            // also passes.
                            if (string.IsNullOrEmpty(parentChildFormName) == false
                                && parentChildFormName.Contains(WorkFlow.CurrentState) == false)
                            {
                                return true;
                            }
                        }
                        else if (m.Msg == Utils.WM_LBUTTONDBLCLK)
                        {
                            Utils.Instance.LogForOperation.info("Double Click: " + str + "." + control.Name + "(" + control.Text + ")", "Opr");
                            string childFormName = Utils.Instance.GetParentChildFormName(control);
                            if (string.IsNullOrEmpty(childFormName) == false
                                && childFormName.Contains(WorkFlow.CurrentState) == false)
                            {
                                return true;
                            }
                        }
                    }
                }//end of control != null.

                // Key handling uses the control found above, which may be of any type, not only
                // the Mini ones, and is skipped for gating when no control matches the handle.
                if (m.Msg == Utils.WM_KEYDOWN || m.Msg == Utils.WM_SYSKEYDOWN)
                {
                    // Only virtual-key codes 3, 8–20, 27, 32–47, 112–123, 0x90 and 0x91 are logged
                    // and gated; any other key passes without being logged.
                    if ((((int)(IntPtr)m.WParam >= 8 && (int)(IntPtr)m.WParam <= 20) ||
                        ((int)(IntPtr)m.WParam >= 32 && (int)(IntPtr)m.WParam <= 47) ||
                        ((int)(IntPtr)m.WParam >= 112 && (int)(IntPtr)m.WParam <= 123)) ||
                        ((int)(IntPtr)m.WParam == 3) || ((int)(IntPtr)m.WParam == 27) ||
                        ((int)(IntPtr)m.WParam == 0x90) || ((int)(IntPtr)m.WParam == 0x91))
                    {
                        string state = KeyState(m);
                        // KeyState returns an empty string when the key name can't be resolved, so
                        // such keys are not logged but can still be blocked below.
                        if (string.IsNullOrEmpty(state) == false)
                        {
                            Utils.Instance.LogForOperation.info(state, "Opr");
                        }
                        if (control != null)
                        {
                            string childFormName = Utils.Instance.GetParentChildFormName(control);
                            if (string.IsNullOrEmpty(childFormName) == false
                                && childFormName.Contains(WorkFlow.CurrentState) == false)
                            {
                                return true;
                            }
                        }
                    }
                }//end of key down
            }
            
            // Returning false lets the message continue to its control.
            return false;
        }

        private void HandleMiniTbxLostFocus(object sender, EventArgs e)
        {
            // Logs the control's text as it stands when focus leaves, so an edit is recorded once
            // per focus loss rather than per keystroke.
            Control tb = sender as Control;
            string formName = Utils.Instance.GetParentFormName(tb);
            Utils.Instance.LogForOperation.info("Input: " + formName + "." + tb.Name + "(" + tb.Text + ")", "Opr");
        }

        [DllImport("user32.dll")]
        static extern int GetKeyNameText(int lParam, StringBuilder lpBuffer, int nSize);

        [DllImport("user32.dll")]
        static extern int GetKeyState(int nVirtKey);

        private string KeyState(Message m)
        {
            StringBuilder state = new StringBuilder();

            string keyName = string.Empty;
            StringBuilder sb = new StringBuilder(255);
            // The key name is read from the message's LParam; a zero return leaves the description
            // empty.
            if (GetKeyNameText((int)(IntPtr)m.LParam, sb, 255) > 0)
            {
                // Removes padding spaces and trailing nul characters left in the 255-character
                // buffer.
                keyName = sb.ToString().Trim(' ', '\0');
                state.Append("Type: " + keyName + "(VK_Code:" + (int)(IntPtr)m.WParam + ")");

                int keystate = GetKeyState((int)(IntPtr)m.WParam);
                // For codes 18, 20, 144 and 145 the toggle bit is reported too; in GetKeyState's
                // result the high bit means pressed and the low bit means toggled.
                if (((int)(IntPtr)m.WParam == 18) || ((int)(IntPtr)m.WParam == 20) ||
                    ((int)(IntPtr)m.WParam == 144) || ((int)(IntPtr)m.WParam == 145))
                {
                    // -127 is 0xFF81 as a signed 16-bit value, with both high and low bits set, so
                    // the key is pressed and toggled; -128 (0xFF80) is pressed with the low bit
                    // clear. 65409 and 65408 are the same bit patterns read unsigned, and any
                    // other value adds nothing after the key name.
                    if (keystate == -127)
                    {
                        state.Append(" Pressed, Toggled");
                    }
                    else if (keystate == -128)
                    {
                        state.Append(" Pressed, Untoggled");
                    }
                    else if (keystate == 65408)
                    {
                        state.Append(" Pressed, Untoggled");
                    }
                    else if (keystate == 65409)
                    {
                        state.Append(" Pressed, Toggled");
                    }
                }
                else
                {
                    // All other keys are logged as pressed without consulting keystate.
                    state.Append(" Pressed");
                }
            }

            return state.ToString();
        }//end of Func KeyState.
    }
}
