/*
 * Shows a borderless popup that lists strings as clickable cells and closes itself on a click or
 * once the cursor leaves it. Reading Instance closes any previous popup and builds a new one,
 * whose constructor starts a timer that polls the cursor. ShowWindow then fills the panel through
 * InitContent, subscribes the caller's action and shows the form owned by parent. A click passes
 * the cell's Tag, which holds its string, to the action and closes the form, and FormClosing stops
 * and disposes the timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI
{
    public class MiniPopupDialog : MiniForm
    {
        #region Constant
        private const string strLogSource = "DROC.MiniPopupDialog";
        private const int Column = 1;
        #endregion

        #region Delegate & Event
        public event Action<object> OnCustomMouseClick;
        #endregion

        #region Public property
        /// <summary>
        /// Every read closes the current popup, if any, and returns a fresh one, so callers read it
        /// once per popup and call ShowWindow on the result.
        /// </summary>
        public static MiniPopupDialog Instance
        {
            get
            {
                if (MiniPopupDialog._instance != null)
                {
                    MiniPopupDialog._instance.Close();
                }
                MiniPopupDialog._instance = new MiniPopupDialog()
                {
                    StartPosition = FormStartPosition.Manual,
                };
                return MiniPopupDialog._instance;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Works on the static _instance, which is the object the latest Instance read returned,
        /// rather than on this. A null or empty contents list shows an empty panel.
        /// </summary>
        public void ShowWindow(Control parent, List<string> contents, Action<object> action)
        {
            // 初始化界面
            MiniPopupDialog._instance.InitContent(Column, contents);

            // 绑定鼠标点击事件
            MiniPopupDialog._instance.OnCustomMouseClick += action;
            
            // 显示界面
            MiniPopupDialog._instance.Show(parent);
            
        }
        #endregion

        public int ItemHeight = 45;

        #region Private fields
        /// <summary>
        /// Stays null if the constructor's try block fails, which is why FormClosing checks it.
        /// </summary>
        private readonly Timer m_timer;
        private static MiniPopupDialog _instance;
        private System.ComponentModel.IContainer components = null;
        private MiniPanel m_PnlMain;
        #endregion

        #region Ctor
        private MiniPopupDialog()
        {
            try
            {
                InitializeComponent();
                // The interval in milliseconds comes from the "PopupDialog_ShowTime_Interval"
                // system setting. If reading or converting it throws, the exception is logged
                // below and the timer stays unset, so the popup then closes only on a click.
                this.m_timer = new Timer()
                {
                    Interval = Convert.ToInt32(ConfigManager.SystemConfig["PopupDialog_ShowTime_Interval"])
                };
                this.m_timer.Tick += new EventHandler(this.Timer_Tick);
                this.m_timer.Start();

            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }

        }
        #endregion

        #region Private methods
        /// <summary>
        /// Lays out the items row by row in nColumn columns. It splits the panel's width evenly and
        /// divides its height among the rows, rounding the row count up. Example: an 80-high panel
        /// with three items and one column gives 26-pixel rows at y 0, 26 and 52; with two columns
        /// the same items need two rows of 40, and item 2 lands in column 0, row 1.
        /// </summary>
        private void InitContent(int nColumn, List<string> collections)
        {
            if (collections == null || collections.Count == 0)
            {
                return;
            }
            int width = m_PnlMain.Width / nColumn;
            int height;
            int temp = collections.Count % nColumn;
            if (temp == 0)
            {
                height = m_PnlMain.Height / (collections.Count / nColumn);
            }
            else
            {
                height = m_PnlMain.Height / (collections.Count / nColumn + 1);
            }

            // 初始化每一个控件
            for (int i = 0; i < collections.Count; i++)
            {
                int column = i % nColumn;
                int row = i / nColumn;

                MiniGrid ctrl = new MiniGrid()
                {
                    Text = collections[i],
                    Tag = collections[i],
                    Location = new System.Drawing.Point(width * column, height * row),
                    Size = new System.Drawing.Size(width, height)
                };

                ctrl.OnCustomMouseClick += new MiniGrid.MouseClickHandler(Ctrl_OnCustomMouseClick);
                this.m_PnlMain.Controls.Add(ctrl);
            }
        }
        #endregion

        /// <summary>
        /// The subscriber receives the text shown in the cell, and the popup closes whether or not
        /// anyone subscribed.
        /// </summary>
        private void Ctrl_OnCustomMouseClick(object sender)
        {
            // 触发点击相关事件
            if (OnCustomMouseClick != null)
            {
                MiniGrid ctrl = sender as MiniGrid;
                if (ctrl != null)
                {
                    OnCustomMouseClick(ctrl.Tag);
                }
            }

            // 关闭弹出序列窗口
            this.Close();
        }

        #region Event handlers
        /// <summary>
        /// Closes the popup once the cursor is outside the form; an edge point such as X == Width
        /// still counts as inside.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                Point pt = this.PointToClient(Cursor.Position);
                if (pt.X < 0 || pt.X > this.Width || pt.Y < 0 || pt.Y > this.Height)
                {
                    this.Close();
                }
            }
            catch
            {
                // 此句不能去，某些时候关闭窗口的同时调用此句会报错
            }
        }
        #endregion

        /// <summary>
        /// Moves the cursor 3 pixels inside the panel as soon as the form appears, so the first
        /// timer tick finds it inside and doesn't close the popup at once.
        /// </summary>
        private void MiniPopupDialog_Shown(object sender, EventArgs e)
        {
            Cursor.Position = m_PnlMain.PointToScreen(new Point(3, 3));
        }

        /// <summary>
        /// Stops and disposes the timer so it no longer ticks once the form begins closing.
        /// </summary>
        private void MiniPopupDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.m_timer != null)
            {
                this.m_timer.Stop();
                this.m_timer.Dispose();
            }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            this.m_PnlMain = new Belrorel.Library.MiniControl.MiniPanel();
            this.SuspendLayout();
            // 
            // m_PnlMain
            // 
            this.m_PnlMain.AutoConfig = true;
            this.m_PnlMain.AutoScroll = true;
            this.m_PnlMain.BackColor = System.Drawing.Color.FromArgb(197, 198, 200);
            this.m_PnlMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_PnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlMain.Location = new System.Drawing.Point(0, 0);
            this.m_PnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_PnlMain.Name = "m_PnlMain";
            this.m_PnlMain.Padding = new System.Windows.Forms.Padding(6);
            this.m_PnlMain.Size = new System.Drawing.Size(80, 80);
            this.m_PnlMain.TabIndex = 0;
            // 
            // MiniPopupDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(80, 80);
            this.Controls.Add(this.m_PnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MiniPopupDialog";
            this.ShowInTaskbar = false;
            this.Text = "MiniPopupDialog";
            this.Shown += new System.EventHandler(this.MiniPopupDialog_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MiniPopupDialog_FormClosing);
            this.ResumeLayout(false);

        }

        #region Ctrl
        internal class MiniGrid : UserControl
        {
            #region Internal delegate
            public delegate void MouseClickHandler(object sender);
            #endregion

            #region Internal event
            public event MouseClickHandler OnCustomMouseClick;
            #endregion

            #region Private fields
            private Color _mouseOverForeColor = Color.FromArgb(255, 128, 64);
            private Color _normalBorderColor = Color.White;
            private Color _mouseOverBorderColor = Color.FromArgb(255, 128, 64);
            /// <summary>
            /// True between the first mouse move and the next leave. The handlers below flip it
            /// only on a change and invalidate, so hovering repaints once rather than on every
            /// move.
            /// </summary>
            private Boolean bMouseOver = false;
            #endregion

            #region Ctor
            public MiniGrid()
            {
                InitializeComponent();
            }
            #endregion

            private void InitializeComponent()
            {
                this.SuspendLayout();
                // 
                // MiniGrid
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 32F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.Color.Black;
                this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.ForeColor = System.Drawing.Color.White;
                this.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
                this.Name = "MiniGrid";
                this.Size = new System.Drawing.Size(160, 80);
                this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MiniControl_MouseClick);
                this.MouseLeave += new System.EventHandler(this.MiniControl_MouseLeave);
                this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MiniControl_MouseMove);
                this.ResumeLayout(false);

            }

            #region Properties
            public Color MouseOverForeColor
            {
                get { return _mouseOverForeColor; }
                set { _mouseOverForeColor = value; }
            }

            public Color NormalBorderColor
            {
                get { return _normalBorderColor; }
                set { _normalBorderColor = value; }
            }

            public Color MouseOverBorderColor
            {
                get { return _mouseOverBorderColor; }
                set { _mouseOverBorderColor = value; }
            }
            #endregion

            #region Event handlers
            /// <summary>
            /// Forwards the cell itself as sender so the popup can read its Tag.
            /// </summary>
            private void MiniControl_MouseClick(object sender, MouseEventArgs e)
            {
                if (OnCustomMouseClick != null)
                {
                    OnCustomMouseClick(sender);
                }
            }

            /// <summary>
            /// Draws the text centred in the client area in the fore colour, or in the hover colour
            /// while the mouse is over the cell. It then draws a one-pixel border inset by one
            /// pixel on each side.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                Graphics g = e.Graphics;
                Brush b;
                Pen p;
                if (!bMouseOver)
                {
                    b = new SolidBrush(this.ForeColor);
                    p = new Pen(_normalBorderColor);
                }
                else
                {
                    b = new SolidBrush(_mouseOverForeColor);
                    p = new Pen(_mouseOverBorderColor);
                }

                StringFormat sf = new StringFormat()
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                }; 
                g.DrawString(this.Text, this.Font, b, this.ClientRectangle, sf);
                g.DrawRectangle(p, new Rectangle(1, 1, this.Width - 3, this.Height - 3));
                b.Dispose();
                p.Dispose();
            }

            private void MiniControl_MouseLeave(object sender, EventArgs e)
            {
                if (!bMouseOver)
                {
                    return;
                }
                bMouseOver = false;
                this.Invalidate();
            }

            private void MiniControl_MouseMove(object sender, MouseEventArgs e)
            {
                if (bMouseOver)
                {
                    return;
                }
                bMouseOver = true;
                this.Invalidate();
            }
            #endregion
        }
        #endregion
    }
}
