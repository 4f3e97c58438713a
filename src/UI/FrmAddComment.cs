/*
 * Shows a modal dialog where the user either clicks one of several preset comment strings or types
 * a custom one, and hands the chosen text to a callback. The Instance getter closes any earlier
 * dialog and builds a fresh one. ShowWindow stores the callback, adds one button per preset to the
 * panel and shows the form modally over the parent. Preset clicks and a valid OK both go through
 * OnCommentChanged, which closes the form and the virtual keyboard and then calls the callback.
 * The second ShowWindow overload also sets a length limit and adds handlers that warn when the
 * limit is reached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI
{
    public partial class FrmAddComment : Form
    {
        /// <summary>
        /// Only the second ShowWindow overload changes this value. After the first overload, the
        /// text box still accepts up to 64 characters (the designer's MaxLength), but OK rejects
        /// trimmed text longer than 10.
        /// </summary>
        private int m_TextMaxLength = 10;
        /// <summary>
        /// ShowWindow, OnCommentChanged and Cancel all act on this shared reference rather than on
        /// this.
        /// </summary>
        private static FrmAddComment _instance;
        /// <summary>
        /// Set to false by a Backspace or Delete key press, so the length warning does not appear
        /// while the user is shortening the text.
        /// </summary>
        private bool isContinue = true;
        /// <summary>
        /// ShowWindow assigns this field directly, which replaces any handlers added earlier
        /// through the CommentChanged event.
        /// </summary>
        private Action<String> m_CommentChanged;

        /// <summary>
        /// Every read closes the previous dialog and returns a new one. A caller must use a single
        /// read, as in Instance.ShowWindow(...). Reading the property twice closes the form
        /// returned by the first read.
        /// </summary>
        public static FrmAddComment Instance
        {
            get
            {
                if (_instance != null)
                {
                    _instance.Close();
                }
                _instance = new FrmAddComment();

                return _instance;
            }

        }



        /// <summary>
        /// 窗体
        /// </summary>
        private FrmAddComment()
        {
            InitializeComponent();
            LoadResource();
        }
        /// <summary>
        /// 提交
        /// </summary>
        public event Action<String> CommentChanged
        {
            // Lock-free update: read the current delegate, combine the new handler into it, and
            // swap it in only if the field is still unchanged. Otherwise retry with the value just
            // read. Remove follows the same loop.
            add
            {
                Action<String> handler = this.m_CommentChanged;
                Action<String> tempHandler = null;
                do
                {
                    tempHandler = handler;
                    Action<String> newHandler = (Action<String>)Delegate.Combine(tempHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CommentChanged, newHandler, tempHandler);

                } while (tempHandler != handler);

            }
            remove 
            {
                Action<String> handler = this.m_CommentChanged;
                Action<String> tempHandler = null;

                do
                {
                    tempHandler = handler;
                    Action<String> newHandler = (Action<String>)Delegate.Remove(tempHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CommentChanged, newHandler, tempHandler);
                } while (tempHandler != handler);
            }
        }
        /// <summary>
        /// 加载资源文件
        /// </summary>
        private void LoadResource()
        {
            // Replaces the designer's label and button texts with resource strings. The title is
            // set later by ShowWindow.
            AppSettingClass appSettingClass = ConfigManager.DROCUMResource;

            this.m_LblDefineComment.Text = appSettingClass["AddComment_Lbl_DefineComment"];

            this.m_BtnOK.Text = appSettingClass["MsgBox_Ok"];
            this.m_BtnCancel.Text = appSettingClass["MsgBox_Cancel"];
        }
        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="parent">父控件</param>
        /// <param name="title">标题</param>
        /// <param name="listContents">列表</param>
        /// <param name="commentChanged">处理方法</param>
        public void ShowWindow(Control parent, string title, List<String> listContents, Action<String> commentChanged)
        {
            this.m_LblTitle.Text = title;
            this.m_CommentChanged = commentChanged;

            InitContent(listContents);
            
            // Blocks until the form is closed by a preset click, a valid OK or Cancel.
            FrmAddComment._instance.ShowDialog(parent);
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="parent">父控件</param>
        /// <param name="title">标题</param>
        /// <param name="listContents">列表</param>
        /// <param name="commentChanged">处理方法</param>
        public void ShowWindow(Control parent, string title, List<String> listContents, int pTextMaxLength,Action<String> commentChanged)
        {
            this.m_LblTitle.Text = title;
            this.m_CommentChanged = commentChanged;

            InitContent(listContents);
            m_TextMaxLength = pTextMaxLength;
            this.m_TxtDefineComment.MaxLength = m_TextMaxLength;
            this.m_TxtDefineComment.TextChanged += new EventHandler(HandleTxtDefineComment_TextChanged);
            this.m_TxtDefineComment.KeyDown += new KeyEventHandler(HandleTxtDefineComment_KeyDown);
            FrmAddComment._instance.ShowDialog(parent);
        }

        void HandleTxtDefineComment_TextChanged(object sender, EventArgs e)
        {
            string text = this.m_TxtDefineComment.Text;
            // Uses >= and the text box MaxLength equals the limit, so typing cannot go past it.
            // The warning therefore appears when the text reaches the limit, for example on the
            // 20th character when the limit is 20.
            if (this.isContinue && text.Length >= this.m_TextMaxLength)
            {
                AppSettingClass dC = ConfigManager.DROCUMResource;
                MsgBox.ShowOk(this, string.Format(dC["FrmAddComment_ExceedMaxTextLength"], this.m_TextMaxLength.ToString()), "", dC["MsgBox_Ok"]);
            }

        }
        /// <summary>
        /// KeyDown runs before the TextChanged caused by the same key, so isContinue already
        /// reflects that key when the length check runs.
        /// </summary>
        void HandleTxtDefineComment_KeyDown(object sender, KeyEventArgs e)
        {
            //Backspace 8 Delete 46
            if (e.KeyValue == 8 || e.KeyValue == 46)
            {
                this.isContinue = false;
            }
            else
            {
                this.isContinue = true;
            }
        }

        /// <summary>
        /// 初始化内容
        /// </summary>
        /// <param name="listContents"></param>
        private void InitContent(List<String> listContents)
        {
            // With no presets the panel stays empty, and only the custom text path remains.
            if (listContents == null || listContents.Count == 0)
            {
                return;
            }

            for (int i = 0; i < listContents.Count; i++)
            {
                MiniButton btn = CommonMethods.Instance.GenerateDefaultButton();
                if (btn != null)
                {
                    btn.Text = listContents[i];
                    btn.Tag = listContents[i];

                    this.CalculateLocation(btn, i);
                    btn.Click += new EventHandler(this.OnCommentChanged);
                    this.m_PnlCommentSet.Controls.Add(btn);
                }
            }
        }
        /// <summary>
        /// 计算控件位置
        /// </summary>
        /// <param name="btn">按钮</param>
        /// <param name="nIndex">序号</param>
        private void CalculateLocation(MiniButton btn, int nIndex)
        {
            // Lays the buttons out in two columns: x holds the row and y the column. With the
            // panel 486 wide, each button is (486-18)/2 = 234 wide. Index 3 gives row 1, column 1,
            // so it is placed at 6+240 = 246 across and 6+(height+6) down.
            int x = nIndex / 2;
            int y = nIndex % 2;
            btn.Size = new Size((m_PnlCommentSet.Width - 6 - 12) / 2, btn.Height);
            btn.Location = new Point(6 + (btn.Width + 6) * y, 6 + (btn.Height + 6) * x);
        }
        /// <summary>
        /// 改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCommentChanged(object sender, EventArgs e)
        {
            MiniButton btn = sender as MiniButton;
            if (btn == null)
            {
                return;
            }
            // Disabling every input keeps a second click from running the callback again while the
            // form closes.
            this.m_PnlCommentSet.Enabled = false;
            this.m_BtnOK.Enabled = false;
            this.m_BtnCancel.Enabled = false;

            FrmAddComment._instance.Close();
            VirtualKeyboardManager.Close();
            // The callback receives the button's Tag. That is the preset text, or for OK the
            // untrimmed text box content.
            if (this.m_CommentChanged != null)
            {
                this.m_CommentChanged(btn.Tag as String);
            }
        }
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_BtnOK_Click(object sender, EventArgs e)
        {
            // Both checks use the trimmed text, but a text that passes is passed on untrimmed.
            if (string.IsNullOrEmpty(this.m_TxtDefineComment.Text.Trim()))
            {
                AppSettingClass appSettingClass = ConfigManager.DROCUMResource;
                MsgBox.ShowOk(this, appSettingClass["AddComment_MsgBox_DefineComment_Empty"], "", appSettingClass["MsgBox_Ok"]);
            }
            else if (this.m_TxtDefineComment.Text.Trim().Length > m_TextMaxLength)
            {
                MsgBox.ShowOk(this, string.Format(ConfigManager.DROCUMResource["FrmAddComment_ExceedMaxTextLength"],this.m_TextMaxLength.ToString()), "", ConfigManager.DROCUMResource["MsgBox_Ok"]);
            }
            else
            {
                // Reuses the preset path by placing the custom text in OK's Tag and sending OK as
                // the sender.
                this.m_BtnOK.Tag = m_TxtDefineComment.Text;
                this.OnCommentChanged(m_BtnOK, null);
            }
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_BtnCancel_Click(object sender, EventArgs e)
        {
            FrmAddComment._instance.Close();
            VirtualKeyboardManager.Close();
        }
        /// <summary>
        /// 单击自定义批注
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件方法</param>
        private void m_TxtDefineComment_Click(object sender, EventArgs e)
        {
            // Places the keyboard just below OK's bottom edge, spanning the full working-area
            // width and the height left below that point. For example, if that edge is at screen y
            // 700 and the working area is 1040 high, the keyboard is 340 high.
            Point pt = this.m_BtnOK.PointToScreen(new Point(0, this.m_BtnOK.Height));
            VirtualKeyboardManager.Display(
                this,
                0,
                pt.Y,
                Screen.PrimaryScreen.WorkingArea.Width,
                Screen.PrimaryScreen.WorkingArea.Height - pt.Y,
                this.m_TxtDefineComment
                );
        }
    }
}
