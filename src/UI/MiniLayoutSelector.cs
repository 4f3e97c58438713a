/*
 * Lets the user pick a pane layout by hovering over a grid of cells and clicking one. SetFormat
 * fills the control with row by column MiniLayoutGrid cells plus a floating label, and each cell
 * forwards its own mouse move, click and leave to the selector. Moving over a cell highlights
 * every cell from the top-left corner up to it and shows its tag beside the cursor; a click raises
 * OnCustomMouseClick with that tag. Leaving one cell usually means entering another, so a leave
 * starts a half-second timer that resets the highlight and raises OnCustomMouseLeave only once the
 * cursor is outside the whole selector.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;
//---------------------------------------------------------------------------------
namespace Belrorel.Library.MVC.UI
{
    //---------------------------------------------------------------------------------
    public class MiniLayoutSelector : UserControl
    {
        #region Delegate
        /// <summary>
        /// Receives the clicked cell's tag, such as "3X2", which gives the column first and the row
        /// second.
        /// </summary>
        public delegate void OnCustomMouseClickHandler(string layoutString);
        public delegate void OnCustomMouseLeaveHandler();
        #endregion

        #region Event
        public event OnCustomMouseClickHandler OnCustomMouseClick;
        /// <summary>
        /// Raised only from the timer tick, once the cursor is found outside the selector's bounds.
        /// </summary>
        public event OnCustomMouseLeaveHandler OnCustomMouseLeave;
        #endregion

        #region Private fields
        /// <summary>
        /// Created by SetFormat together with the cells, so it is non-null whenever a cell exists
        /// to raise the events that use it.
        /// </summary>
        private Label lbl;
        private Timer m_timer;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Ctor
        public MiniLayoutSelector()
        {
            InitializeComponent();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Builds the cells from the current size, so the control should be sized first; row and
        /// column must be non-zero or the divisions throw. Example: at the default 120×120,
        /// SetFormat(3, 4) gives cells 30 wide and 40 high, and cell i=2, j=1 sits at (60, 40) with
        /// tag "3X2". Integer division means 120/7 leaves one pixel unused on the right.
        /// </summary>
        public void SetFormat(int row, int column)
        {
            if (this.Controls.Count > 0)
            {
                this.Controls.Clear();
            }

            int width = this.Width / column;
            int height = this.Height / row;

            for (int i = 0; i < column; i++)
            {
                for (int j = 0; j < row; j++)
                {
                    MiniLayoutGrid Grid = new MiniLayoutGrid();
                    Grid.Location = new System.Drawing.Point(width * i, height * j);
                    Grid.Size = new System.Drawing.Size(width, height);
                    // The tag is the column index plus one, then "X", then the row index plus one.
                    Grid.Tag = (i + 1) + "X" + (j + 1);
                    Grid.OnCustomMouseMove += new MiniLayoutGrid.MouseMoveHandler(LayoutGrid_OnCustomMouseMove);
                    Grid.OnCustomMouseClick += new MiniLayoutGrid.MouseClickHandler(LayoutGrid_OnCustomMouseClick);
                    Grid.OnCustomMouseLeave += new MiniLayoutGrid.MouseLeaveHandler(LayoutGrid_OnCustomMouseLeave);
                    this.Controls.Add(Grid);
                }
            }

            // Added after the cells, so it starts behind them in z-order until a hover brings it
            // forward.
            lbl = new Label()
            {
                AutoSize = true,
                BackColor = Color.Black,
                Font = new System.Drawing.Font("Arial", 12F),
                ForeColor = Color.FromArgb(0, 255, 64),
            };
            this.Controls.Add(lbl);
        }
        #endregion

        #region Control event handlers
        private void LayoutGrid_OnCustomMouseMove(object sender)
        {
            MiniLayoutGrid g = sender as MiniLayoutGrid;
            if (g == null)
            {
                return;
            }
            
            // 判断是否需要变色
            foreach (Control c in this.Controls)
			{
                MiniLayoutGrid grid = c as MiniLayoutGrid;
                if (grid != null)
                {
                    // Selects the rectangle from the top-left cell to the hovered one: hovering
                    // the cell at (60, 40) with 30×40 cells selects the six cells with Left ≤ 60
                    // and Top ≤ 40, and every other cell is cleared.
                    if (grid.Left <= g.Left && grid.Top <= g.Top)
                    {
                        grid.Selected = true;
                    }
                    else
                    {
                        grid.Selected = false;
                    }
                }
            }

            // 显示窗格布局
            lbl.Text = g.Tag.ToString();

            // Places the label 3 pixels right of the cursor and one label height above it, then
            // raises it above the cells so it stays visible.
            Point pt = this.PointToClient(Cursor.Position);
            lbl.Location = new Point(pt.X + 3, pt.Y - lbl.Height);
            lbl.BringToFront();
        }

        private void LayoutGrid_OnCustomMouseClick(object sender)
        {
            MiniLayoutGrid g = sender as MiniLayoutGrid;
            if (g != null && OnCustomMouseClick != null)
            {
                OnCustomMouseClick(g.Tag.ToString());
            }
            // Reset runs even when nobody subscribed, so each click clears the highlight and hides
            // the label.
            Reset();
        }

        /// <summary>
        /// A cell's MouseLeave also fires when the cursor moves to a neighbouring cell, so the
        /// decision is deferred to the timer instead of resetting here.
        /// </summary>
        private void LayoutGrid_OnCustomMouseLeave(object sender)
        {
            // 开启计时器
            if (m_timer == null)
            {
                m_timer = new Timer();
                m_timer.Interval = 500;
                m_timer.Tick += new EventHandler(Timer_Tick);
            }
            // The timer is created once and reused; it keeps ticking every 500 ms until Reset
            // stops it.
            m_timer.Start();
        }
        #endregion

        #region Private event handlers
        private void Timer_Tick(object sender, EventArgs e)
        {
            // 如果鼠标移出选择器，控件显示还原
            Point pt = this.PointToClient(Cursor.Position);
            // A point exactly on the right or bottom edge, such as X == Width, counts as inside;
            // while the cursor stays inside, the tick does nothing and polling continues.
            if (pt.X < 0 || pt.X > this.Width || pt.Y < 0 || pt.Y > this.Height)
            {
                if (OnCustomMouseLeave != null)
                {
                    OnCustomMouseLeave();
                }
                Reset();
            }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Returns the selector to its idle look: timer stopped, no cell selected, and the label
        /// emptied, moved to the corner and sent behind the cells.
        /// </summary>
        private void Reset()
        {
            // 关闭还原计时器
            if (m_timer != null)
            {
                m_timer.Stop();
            }

            // 消除选中状态
            foreach (Control c in this.Controls)
            {
                MiniLayoutGrid g = c as MiniLayoutGrid;
                if (g != null)
                {
                    g.Selected = false;
                }
            }
            lbl.Location = new Point(0, 0);
            lbl.Text = "";
            lbl.SendToBack();
        }
        #endregion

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
            this.SuspendLayout();
            // 
            // MiniLayoutSelector
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "MiniLayoutSelector";
            this.Size = new System.Drawing.Size(120, 120);
            this.ResumeLayout(false);

        }

        //--------------------------------------------------------------------------
        // UI Grid region
        internal class MiniLayoutGrid : UserControl
        {
            #region Internal delegate
            public delegate void MouseMoveHandler(object sender);
            public delegate void MouseClickHandler(object sender);
            public delegate void MouseLeaveHandler(object sender);
            #endregion

            #region Internal event
            public event MouseMoveHandler OnCustomMouseMove;
            public event MouseClickHandler OnCustomMouseClick;
            public event MouseLeaveHandler OnCustomMouseLeave;
            #endregion

            #region Private fields
            private bool bSelected;
            private Color normalGridColor = Color.White;
            private Color selectedGridColor = Color.FromArgb(255, 128, 64);
            #endregion

            #region Ctor
            public MiniLayoutGrid()
            {
                InitializeComponent();
            }
            #endregion

            private void InitializeComponent()
            {
                this.SuspendLayout();
                // 
                // MiniLayoutGrid
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
                this.BackColor = System.Drawing.Color.Black;
                this.Margin = new System.Windows.Forms.Padding(0);
                this.Name = "MiniLayoutGrid";
                this.Size = new System.Drawing.Size(25, 25);
                this.Click += new System.EventHandler(this.MiniLayoutGrid_Click);
                this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MiniLayoutGrid_MouseMove);
                this.MouseLeave += new System.EventHandler(this.MiniLayoutGrid_MouseLeave);
                this.ResumeLayout(false);

            }

            #region Internal properties
            // Normal状态的槽格填充颜色
            public Color NormalGridColor
            {
                get { return normalGridColor; }
                set { normalGridColor = value; }
            }

            // 选中状态的槽格填充颜色
            public Color SelectedGridColor
            {
                get { return selectedGridColor; }
                set { selectedGridColor = value; }
            }

            // 设置或获取当前槽格的状态
            public bool Selected
            {
                get
                {
                    return bSelected;
                }
                set
                {
                    // Repaints only when the state changes, so a mouse move that leaves most cells
                    // unchanged doesn't redraw them all.
                    if (bSelected != value)
                    {
                        bSelected = value;
                        this.Refresh();
                    }
                }
            }
            #endregion

            #region Events
            /// <summary>
            /// Draws only a one-pixel outline over the black background, in the normal or selected
            /// colour. The rectangle is inset by one pixel and shortened by three, so a 30-wide
            /// cell is outlined from x 1 to 28 and neighbouring outlines keep a dark gap.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                Graphics g = e.Graphics;
                Pen p = null;
                if (!bSelected)
                {
                    p = new Pen(normalGridColor);
                }
                else
                {
                    p = new Pen(selectedGridColor);
                }
                g.DrawRectangle(p, new Rectangle(1, 1, this.Width - 3, this.Height - 3));

                if (p != null)
                {
                    p.Dispose();
                }
            }

            private void MiniLayoutGrid_MouseMove(object sender, MouseEventArgs e)
            {
                if (OnCustomMouseMove != null)
                {
                    OnCustomMouseMove(sender);
                }
            }

            private void MiniLayoutGrid_Click(object sender, EventArgs e)
            {
                if (OnCustomMouseClick != null)
                {
                    OnCustomMouseClick(sender);
                }
            }

            private void MiniLayoutGrid_MouseLeave(object sender, EventArgs e)
            {
                if (OnCustomMouseLeave != null)
                {
                    OnCustomMouseLeave(sender);
                }
            }
            #endregion
        }
    }
}
