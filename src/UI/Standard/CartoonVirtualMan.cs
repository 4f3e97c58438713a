/*
 * Shows a clickable cartoon body made of six picture boxes above an Often Used button and an
 * Advanced button, and passes the list the user picks to subscribers of OnSelectBodyPart as a
 * plain object. The constructor builds one of four layouts, chosen by a configuration value, and
 * decides from feature settings whether Advanced is shown. Initialize must run next. It maps each
 * box to an image path, tags each box with its BodyDescription, sets tooltips and labels, hooks
 * the inherited body-part change, and starts in Often Used mode. The buttons' Hot flags record
 * which list mode is active, and selecting a body part clears both. Advanced opens a popup with up
 * to three feature entries, and each entry sends a procedure list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Belrorel.Library.MVC.UI.Siemens;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;
using Belrorel.Library.DataModel.XmlEntity;

namespace Belrorel.Library.MVC.UI.Standard
{
    /// <summary>
    ///     卡通人
    /// </summary>
    public class CartoonVirtualMan : AbstractVirtualMan
    {
        #region 声明

        /// <summary>
        /// 日志来源
        /// </summary>
        private const string strLogSource = "DROC.AddProtocol";

        public bool OnlyView;

        /// <summary>
        /// Released by Dispose(bool) when it is non-null and disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Host panel for the six body-part picture boxes. It fills row 0 of the table across both
        /// columns, and each layout builder replaces it with a new instance.
        /// </summary>
        private Belrorel.Library.MiniControl.MiniPanel m_PnlBodyPart;
        /// <summary>
        /// All six body-part boxes follow one pattern. Initialize maps each to a cartoon image
        /// path, LoadBodyPart stores its matching BodyDescription (or null) in Tag, and SetToolTip
        /// gives it a localized hint. Adding a body part means touching all three places plus every
        /// layout builder.
        /// </summary>
        private System.Windows.Forms.PictureBox picSkull;
        private System.Windows.Forms.PictureBox picAbdomen;
        private System.Windows.Forms.PictureBox picThorax;
        private System.Windows.Forms.PictureBox picUpperLimb;
        private System.Windows.Forms.PictureBox picLowerLimb;
        private System.Windows.Forms.PictureBox picSpine;
        /// <summary>
        /// Two-column, two-row grid. Row 0 holds the figure panel spanning both columns. Row 1
        /// holds the two mode buttons side by side, or Often Used alone across both columns when
        /// Advanced is hidden.
        /// </summary>
        private Belrorel.Library.MiniControl.MiniTableLayoutPanel m_TlpVmCartoon;
        /// <summary>
        /// Hot on this button marks Often Used as the active list. BtnOftenUsed_Click returns early
        /// while it is set, and it is cleared by a body-part change or by the Advanced button.
        /// </summary>
        private Belrorel.Library.MiniControl.MiniButton m_BtnOftenUsed;
        /// <summary>
        /// Its Visible state is set in the constructor from feature settings and can later be
        /// turned off by SetAdvancedStatus. Every place that hides it also widens Often Used to
        /// span two columns.
        /// </summary>
        private Belrorel.Library.MiniControl.MiniButton m_BtnAdvanced;

        /// <summary>
        /// One tooltip shared by all six picture boxes. It is created with the instance, filled by
        /// SetToolTip, and disposed in the finalizer; Dispose(bool) does not touch it.
        /// </summary>
        private readonly MiniToolTip m_ToolTip = new MiniToolTip();

        #endregion 声明

        #region 事件

        /// <summary>
        ///     选择人体部位事件
        /// </summary>
        public event Action<object> OnSelectBodyPart;

        #endregion 事件

        #region 构造函数

        /// <summary>
        ///     构造函数
        /// </summary>
        public CartoonVirtualMan()
        {
            // Any exception from the configuration lookups, the layout builder or the feature
            // checks is logged under strLogSource and swallowed, so the constructor returns
            // normally. Fields not yet created at that point stay null, and later calls such as
            // Initialize would reach them.
            try
            {
                // The style value is compared as an exact string, so only "1", "2" or "3" selects
                // a variant; any other value, null included, falls through to the default
                // InitializeComponent. Exactly one builder runs, and every builder creates the
                // same fields, so the code below can rely on them.
                if (ConfigManager.WorkFlowConfig["AddProtocol_VirtualMan_Style"] == "1")
                {
                    // The builders differ only in where the six pictures sit and in their declared
                    // sizes. The grid, buttons and click handlers are the same in each.
                    InitializeComponent_Jalrivex();
                }
                else if (ConfigManager.WorkFlowConfig["AddProtocol_VirtualMan_Style"] == "2")
                {
                    InitializeComponent_RALLABEX();
                }
                else if (ConfigManager.WorkFlowConfig["AddProtocol_VirtualMan_Style"] == "3")
                {
                    InitializeComponent_MTU();
                }
                else
                {
                    // Default layout, used when the style setting matches none of the three values
                    // above.
                    InitializeComponent();
                }

                // Advanced is shown when at least one feature is enabled. Stitch needs its setting
                // plus VerifySTITCH(false), while QC and DualEnergy need only their settings here.
                // BtnAdvanced_Click also checks the QC privilege and VerifyDE, so the button can
                // be visible and still produce an empty list, in which case no popup opens.
                if ((ConfigManager.WorkFlowConfig["AddProtocol_Advanced_Stitch"].Ex_IsYes() &&
                     CustomDogCheck.Instance.VerifySTITCH(false)) ||
                    ConfigManager.WorkFlowConfig["AddProtocol_Advanced_QC"].Ex_IsYes() ||
                    ConfigManager.WorkFlowConfig["AddProtocol_Advanced_DualEnergy"].Ex_IsYes() )
                {
                    m_BtnAdvanced.Visible = true;
                }
                else
                {
                    m_BtnAdvanced.Visible = false;
                    // Hiding Advanced leaves cell (1, 1) empty, so Often Used is stretched over
                    // both columns and centred on the full width. In a 360-wide control the
                    // 95-wide button moves from x = (180 − 95) / 2 ≈ 42 to (360 − 95) / 2 ≈ 132.
                    m_TlpVmCartoon.SetColumnSpan(m_BtnOftenUsed, 2);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace.
                Loggers.LogForWorkFlow.error(ex.Message, strLogSource);
            }
        }

        /// <summary>
        /// 卡通人（样式1）
        /// </summary>
        private void InitializeComponent_Jalrivex()
        {
            // Reads each picture's Image from this class's embedded resources by keys such as
            // "picSkull.Image". All four builders use the same keys, so the styles differ in
            // placement rather than in which resource entry is loaded.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CartoonVirtualMan));
            // Every control is created before any is configured, because the panel and table
            // settings below refer to children that must already exist.
            this.m_PnlBodyPart = new Belrorel.Library.MiniControl.MiniPanel();
            this.picLowerLimb = new System.Windows.Forms.PictureBox();
            this.picSpine = new System.Windows.Forms.PictureBox();
            this.picSkull = new System.Windows.Forms.PictureBox();
            this.picThorax = new System.Windows.Forms.PictureBox();
            this.picAbdomen = new System.Windows.Forms.PictureBox();
            this.picUpperLimb = new System.Windows.Forms.PictureBox();
            this.m_TlpVmCartoon = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_BtnOftenUsed = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnAdvanced = new Belrorel.Library.MiniControl.MiniButton();
            // Layout is suspended on the panel, the table and the control itself, and the picture
            // boxes enter BeginInit. Setting many properties therefore does not trigger a relayout
            // each time. The matching ResumeLayout and EndInit calls at the end of the method must
            // stay paired with these.
            this.m_PnlBodyPart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLowerLimb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSkull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThorax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbdomen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpperLimb)).BeginInit();
            this.m_TlpVmCartoon.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PnlBodyPart
            // 
            this.m_PnlBodyPart.AutoConfig = true;
            this.m_PnlBodyPart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(214)))), ((int)(((byte)(204)))));
            this.m_PnlBodyPart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // The span is recorded for the panel before it is placed in cell (0, 0) further down.
            // It takes effect once the panel is added, giving the figure the full width.
            this.m_TlpVmCartoon.SetColumnSpan(this.m_PnlBodyPart, 2);
            // Add order sets z-order: controls added earlier sit in front. picUpperLimb is added
            // last and lies behind the trunk boxes it overlaps, so thorax, spine and abdomen
            // receive mouse input wherever they cover it.
            this.m_PnlBodyPart.Controls.Add(this.picLowerLimb);
            this.m_PnlBodyPart.Controls.Add(this.picSpine);
            this.m_PnlBodyPart.Controls.Add(this.picSkull);
            this.m_PnlBodyPart.Controls.Add(this.picThorax);
            this.m_PnlBodyPart.Controls.Add(this.picAbdomen);
            this.m_PnlBodyPart.Controls.Add(this.picUpperLimb);
            this.m_PnlBodyPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlBodyPart.Location = new System.Drawing.Point(3, 3);
            this.m_PnlBodyPart.Name = "m_PnlBodyPart";
            // Worked size: at 360×800, row 1 takes its fixed 60 px and row 0 gets the remaining
            // 740. With 3 px margins the docked panel lands at (3, 3) with size 354×734, matching
            // these values.
            this.m_PnlBodyPart.Size = new System.Drawing.Size(354, 734);
            this.m_PnlBodyPart.TabIndex = 0;
            // 
            // picLowerLimb
            // 
            this.picLowerLimb.Anchor = System.Windows.Forms.AnchorStyles.None;
            // A transparent back colour lets the panel's background show through, not a sibling
            // box behind it. Overlapping boxes can therefore hide parts of each other's images.
            this.picLowerLimb.BackColor = System.Drawing.Color.Transparent;
            this.picLowerLimb.Image = ((System.Drawing.Image)(resources.GetObject("picLowerLimb.Image")));
            // With Anchor None, when the panel grows the box shifts by half of the growth. All six
            // parts shift by the same amount and the figure stays together, so this Location is
            // only the starting point.
            this.picLowerLimb.Location = new System.Drawing.Point(50, 424);
            this.picLowerLimb.Name = "picLowerLimb";
            this.picLowerLimb.Size = new System.Drawing.Size(300, 267);
            // AutoSize resizes the box to its image, so the Size set just above is replaced by the
            // bitmap's own dimensions once the image is applied.
            this.picLowerLimb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLowerLimb.TabIndex = 5;
            this.picLowerLimb.TabStop = false;
            // 
            // picSpine
            // 
            this.picSpine.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picSpine.BackColor = System.Drawing.Color.Transparent;
            this.picSpine.Image = ((System.Drawing.Image)(resources.GetObject("picSpine.Image")));
            this.picSpine.Location = new System.Drawing.Point(129, 140);
            this.picSpine.Name = "picSpine";
            this.picSpine.Size = new System.Drawing.Size(43, 285);
            this.picSpine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSpine.TabIndex = 4;
            this.picSpine.TabStop = false;
            // 
            // picSkull
            // 
            this.picSkull.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picSkull.BackColor = System.Drawing.Color.Transparent;
            this.picSkull.Image = ((System.Drawing.Image)(resources.GetObject("picSkull.Image")));
            this.picSkull.Location = new System.Drawing.Point(114, 39);
            this.picSkull.Name = "picSkull";
            this.picSkull.Size = new System.Drawing.Size(77, 102);
            this.picSkull.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSkull.TabIndex = 0;
            this.picSkull.TabStop = false;
            // 
            // picThorax
            // 
            this.picThorax.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picThorax.BackColor = System.Drawing.Color.Transparent;
            this.picThorax.Image = ((System.Drawing.Image)(resources.GetObject("picThorax.Image")));
            // With the sizes declared in this style, the skull spans y 39 to 141 and the thorax
            // starts at 141, so head and trunk meet without a gap. The actual bounds follow the
            // images.
            this.picThorax.Location = new System.Drawing.Point(88, 141);
            this.picThorax.Name = "picThorax";
            this.picThorax.Size = new System.Drawing.Size(129, 144);
            this.picThorax.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picThorax.TabIndex = 2;
            this.picThorax.TabStop = false;
            // 
            // picAbdomen
            // 
            this.picAbdomen.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picAbdomen.BackColor = System.Drawing.Color.Transparent;
            this.picAbdomen.Image = ((System.Drawing.Image)(resources.GetObject("picAbdomen.Image")));
            this.picAbdomen.Location = new System.Drawing.Point(74, 285);
            this.picAbdomen.Name = "picAbdomen";
            this.picAbdomen.Size = new System.Drawing.Size(158, 141);
            this.picAbdomen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picAbdomen.TabIndex = 3;
            this.picAbdomen.TabStop = false;
            // 
            // picUpperLimb
            // 
            this.picUpperLimb.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picUpperLimb.BackColor = System.Drawing.Color.Transparent;
            this.picUpperLimb.Image = ((System.Drawing.Image)(resources.GetObject("picUpperLimb.Image")));
            // This wide box spans x 24 to 282 behind the trunk boxes. It only gets input outside
            // the areas they cover.
            this.picUpperLimb.Location = new System.Drawing.Point(24, 156);
            this.picUpperLimb.Name = "picUpperLimb";
            this.picUpperLimb.Size = new System.Drawing.Size(258, 270);
            this.picUpperLimb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picUpperLimb.TabIndex = 1;
            this.picUpperLimb.TabStop = false;
            // 
            // m_TlpVmCartoon
            // 
            this.m_TlpVmCartoon.AutoConfig = true;
            // The two 50% columns split the width evenly, 180 px each at the default 360 width, so
            // each button is centred within its half.
            this.m_TlpVmCartoon.ColumnCount = 2;
            this.m_TlpVmCartoon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpVmCartoon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            // The panel goes in cell (0, 0) with the span set earlier, and the buttons go in cells
            // (0, 1) and (1, 1).
            this.m_TlpVmCartoon.Controls.Add(this.m_PnlBodyPart, 0, 0);
            this.m_TlpVmCartoon.Controls.Add(this.m_BtnOftenUsed, 0, 1);
            this.m_TlpVmCartoon.Controls.Add(this.m_BtnAdvanced, 1, 1);
            this.m_TlpVmCartoon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpVmCartoon.Location = new System.Drawing.Point(0, 0);
            this.m_TlpVmCartoon.Name = "m_TlpVmCartoon";
            this.m_TlpVmCartoon.RowCount = 2;
            this.m_TlpVmCartoon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // The fixed 60 px row keeps the button strip's height constant while the figure row
            // absorbs any resize.
            this.m_TlpVmCartoon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpVmCartoon.Size = new System.Drawing.Size(360, 800);
            this.m_TlpVmCartoon.TabIndex = 1;
            // 
            // m_BtnOftenUsed
            // 
            this.m_BtnOftenUsed.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnOftenUsed.AutoConfig = true;
            this.m_BtnOftenUsed.EnableTimer = false;
            this.m_BtnOftenUsed.FlatAppearance.BorderSize = 0;
            this.m_BtnOftenUsed.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOftenUsed.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOftenUsed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnOftenUsed.Hot = false;
            // Worked position: Anchor None centres the 95×43 button in its 180×60 cell, giving x =
            // (180 − 95) / 2 ≈ 42 and y = 740 + (60 − 43) / 2 ≈ 748. The Advanced button's x of
            // 222 is 180 + 42.
            this.m_BtnOftenUsed.Location = new System.Drawing.Point(42, 748);
            this.m_BtnOftenUsed.LockHot = true;
            this.m_BtnOftenUsed.MaxTimerInterval = 200;
            this.m_BtnOftenUsed.MinTimerInterval = 50;
            this.m_BtnOftenUsed.Name = "m_BtnOftenUsed";
            this.m_BtnOftenUsed.Size = new System.Drawing.Size(95, 43);
            this.m_BtnOftenUsed.TabIndex = 1;
            // This fixed text is replaced by a localized label when SetToolTip runs from
            // Initialize.
            this.m_BtnOftenUsed.Text = "Often Used";
            this.m_BtnOftenUsed.UseVisualStyleBackColor = true;
            // Handlers are attached once per builder call. The constructor runs only one builder,
            // so each button ends up with a single handler.
            this.m_BtnOftenUsed.Click += new System.EventHandler(this.BtnOftenUsed_Click);
            // 
            // m_BtnAdvanced
            // 
            this.m_BtnAdvanced.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnAdvanced.AutoConfig = true;
            this.m_BtnAdvanced.EnableTimer = false;
            this.m_BtnAdvanced.FlatAppearance.BorderSize = 0;
            this.m_BtnAdvanced.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnAdvanced.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnAdvanced.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnAdvanced.Hot = false;
            this.m_BtnAdvanced.Location = new System.Drawing.Point(222, 748);
            this.m_BtnAdvanced.LockHot = true;
            this.m_BtnAdvanced.MaxTimerInterval = 200;
            this.m_BtnAdvanced.MinTimerInterval = 50;
            this.m_BtnAdvanced.Name = "m_BtnAdvanced";
            this.m_BtnAdvanced.Size = new System.Drawing.Size(95, 43);
            this.m_BtnAdvanced.TabIndex = 1;
            this.m_BtnAdvanced.Text = "Advanced";
            this.m_BtnAdvanced.UseVisualStyleBackColor = true;
            this.m_BtnAdvanced.Click += new System.EventHandler(this.BtnAdvanced_Click);
            // 
            // CartoonVirtualMan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            // Font-based scaling, with a 6×13 base, lets the control resize proportionally when
            // the host's font differs.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // The table is the only direct child and docks to fill the control, so the grid owns
            // the whole surface.
            this.Controls.Add(this.m_TlpVmCartoon);
            this.Name = "CartoonVirtualMan";
            this.Size = new System.Drawing.Size(360, 800);
            // Resuming with false defers layout. The panel's PerformLayout forces a single pass
            // now that all its children are in place, and the outer resumes stay false to avoid
            // repeated passes.
            this.m_PnlBodyPart.ResumeLayout(false);
            this.m_PnlBodyPart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLowerLimb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSkull)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThorax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbdomen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpperLimb)).EndInit();
            this.m_TlpVmCartoon.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 卡通人（样式2）
        /// </summary>
        private void InitializeComponent_RALLABEX()
        {
            // Same skeleton as style 1, with different picture locations and declared sizes. Any
            // change to the grid, buttons or handlers has to be repeated in every builder.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CartoonVirtualMan));
            this.m_PnlBodyPart = new Belrorel.Library.MiniControl.MiniPanel();
            this.picLowerLimb = new System.Windows.Forms.PictureBox();
            this.picSpine = new System.Windows.Forms.PictureBox();
            this.picSkull = new System.Windows.Forms.PictureBox();
            this.picThorax = new System.Windows.Forms.PictureBox();
            this.picAbdomen = new System.Windows.Forms.PictureBox();
            this.picUpperLimb = new System.Windows.Forms.PictureBox();
            this.m_TlpVmCartoon = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_BtnOftenUsed = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnAdvanced = new Belrorel.Library.MiniControl.MiniButton();
            this.m_PnlBodyPart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLowerLimb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSkull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThorax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbdomen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpperLimb)).BeginInit();
            this.m_TlpVmCartoon.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PnlBodyPart
            // 
            this.m_PnlBodyPart.AutoConfig = true;
            this.m_PnlBodyPart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(214)))), ((int)(((byte)(204)))));
            this.m_PnlBodyPart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_TlpVmCartoon.SetColumnSpan(this.m_PnlBodyPart, 2);
            this.m_PnlBodyPart.Controls.Add(this.picLowerLimb);
            this.m_PnlBodyPart.Controls.Add(this.picSpine);
            this.m_PnlBodyPart.Controls.Add(this.picSkull);
            this.m_PnlBodyPart.Controls.Add(this.picThorax);
            this.m_PnlBodyPart.Controls.Add(this.picAbdomen);
            this.m_PnlBodyPart.Controls.Add(this.picUpperLimb);
            this.m_PnlBodyPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlBodyPart.Location = new System.Drawing.Point(3, 3);
            this.m_PnlBodyPart.Name = "m_PnlBodyPart";
            this.m_PnlBodyPart.Size = new System.Drawing.Size(354, 734);
            this.m_PnlBodyPart.TabIndex = 0;
            // 
            // picLowerLimb
            // 
            this.picLowerLimb.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picLowerLimb.BackColor = System.Drawing.Color.Transparent;
            this.picLowerLimb.Image = ((System.Drawing.Image)(resources.GetObject("picLowerLimb.Image")));
            // Style 2 sets the lower-limb box lower, at (75, 479) against style 1's (50, 424),
            // below a taller head box.
            this.picLowerLimb.Location = new System.Drawing.Point(75, 479);
            this.picLowerLimb.Name = "picLowerLimb";
            this.picLowerLimb.Size = new System.Drawing.Size(264, 202);
            this.picLowerLimb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLowerLimb.TabIndex = 5;
            this.picLowerLimb.TabStop = false;
            // 
            // picSpine
            // 
            this.picSpine.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picSpine.BackColor = System.Drawing.Color.Transparent;
            this.picSpine.Image = ((System.Drawing.Image)(resources.GetObject("picSpine.Image")));
            this.picSpine.Location = new System.Drawing.Point(157, 215);
            this.picSpine.Name = "picSpine";
            this.picSpine.Size = new System.Drawing.Size(41, 216);
            this.picSpine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSpine.TabIndex = 4;
            this.picSpine.TabStop = false;
            // 
            // picSkull
            // 
            this.picSkull.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picSkull.BackColor = System.Drawing.Color.Transparent;
            this.picSkull.Image = ((System.Drawing.Image)(resources.GetObject("picSkull.Image")));
            // The skull box bottom is at 55 + 175 = 230, while the thorax box starts at 215. Skull
            // is added before thorax, so in that 15 px overlap the skull is in front and takes
            // input.
            this.picSkull.Location = new System.Drawing.Point(89, 55);
            this.picSkull.Name = "picSkull";
            this.picSkull.Size = new System.Drawing.Size(177, 175);
            this.picSkull.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSkull.TabIndex = 0;
            this.picSkull.TabStop = false;
            // 
            // picThorax
            // 
            this.picThorax.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picThorax.BackColor = System.Drawing.Color.Transparent;
            this.picThorax.Image = ((System.Drawing.Image)(resources.GetObject("picThorax.Image")));
            this.picThorax.Location = new System.Drawing.Point(104, 215);
            this.picThorax.Name = "picThorax";
            this.picThorax.Size = new System.Drawing.Size(157, 134);
            this.picThorax.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picThorax.TabIndex = 2;
            this.picThorax.TabStop = false;
            // 
            // picAbdomen
            // 
            this.picAbdomen.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picAbdomen.BackColor = System.Drawing.Color.Transparent;
            this.picAbdomen.Image = ((System.Drawing.Image)(resources.GetObject("picAbdomen.Image")));
            // Abdomen starts at 347 while the thorax box ends at 215 + 134 = 349. Thorax was added
            // first, so it stays in front across those 2 px.
            this.picAbdomen.Location = new System.Drawing.Point(97, 347);
            this.picAbdomen.Name = "picAbdomen";
            this.picAbdomen.Size = new System.Drawing.Size(171, 135);
            this.picAbdomen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picAbdomen.TabIndex = 3;
            this.picAbdomen.TabStop = false;
            // 
            // picUpperLimb
            // 
            this.picUpperLimb.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picUpperLimb.BackColor = System.Drawing.Color.Transparent;
            this.picUpperLimb.Image = ((System.Drawing.Image)(resources.GetObject("picUpperLimb.Image")));
            this.picUpperLimb.Location = new System.Drawing.Point(45, 214);
            this.picUpperLimb.Name = "picUpperLimb";
            this.picUpperLimb.Size = new System.Drawing.Size(340, 269);
            this.picUpperLimb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picUpperLimb.TabIndex = 1;
            this.picUpperLimb.TabStop = false;
            // 
            // m_TlpVmCartoon
            // 
            this.m_TlpVmCartoon.AutoConfig = true;
            this.m_TlpVmCartoon.ColumnCount = 2;
            this.m_TlpVmCartoon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpVmCartoon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpVmCartoon.Controls.Add(this.m_PnlBodyPart, 0, 0);
            this.m_TlpVmCartoon.Controls.Add(this.m_BtnOftenUsed, 0, 1);
            this.m_TlpVmCartoon.Controls.Add(this.m_BtnAdvanced, 1, 1);
            this.m_TlpVmCartoon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpVmCartoon.Location = new System.Drawing.Point(0, 0);
            this.m_TlpVmCartoon.Name = "m_TlpVmCartoon";
            this.m_TlpVmCartoon.RowCount = 2;
            this.m_TlpVmCartoon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpVmCartoon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpVmCartoon.Size = new System.Drawing.Size(360, 800);
            this.m_TlpVmCartoon.TabIndex = 1;
            // 
            // m_BtnOftenUsed
            // 
            this.m_BtnOftenUsed.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnOftenUsed.AutoConfig = true;
            this.m_BtnOftenUsed.EnableTimer = false;
            this.m_BtnOftenUsed.FlatAppearance.BorderSize = 0;
            this.m_BtnOftenUsed.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOftenUsed.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOftenUsed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnOftenUsed.Hot = false;
            this.m_BtnOftenUsed.Location = new System.Drawing.Point(42, 748);
            this.m_BtnOftenUsed.LockHot = true;
            this.m_BtnOftenUsed.MaxTimerInterval = 200;
            this.m_BtnOftenUsed.MinTimerInterval = 50;
            this.m_BtnOftenUsed.Name = "m_BtnOftenUsed";
            this.m_BtnOftenUsed.Size = new System.Drawing.Size(95, 43);
            this.m_BtnOftenUsed.TabIndex = 1;
            this.m_BtnOftenUsed.Text = "Often Used";
            this.m_BtnOftenUsed.UseVisualStyleBackColor = true;
            // The click wiring is the same as in the other builders, so BtnOftenUsed_Click and
            // BtnAdvanced_Click serve every style.
            this.m_BtnOftenUsed.Click += new System.EventHandler(this.BtnOftenUsed_Click);
            // 
            // m_BtnAdvanced
            // 
            this.m_BtnAdvanced.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnAdvanced.AutoConfig = true;
            this.m_BtnAdvanced.EnableTimer = false;
            this.m_BtnAdvanced.FlatAppearance.BorderSize = 0;
            this.m_BtnAdvanced.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnAdvanced.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnAdvanced.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnAdvanced.Hot = false;
            this.m_BtnAdvanced.Location = new System.Drawing.Point(222, 748);
            this.m_BtnAdvanced.LockHot = true;
            this.m_BtnAdvanced.MaxTimerInterval = 200;
            this.m_BtnAdvanced.MinTimerInterval = 50;
            this.m_BtnAdvanced.Name = "m_BtnAdvanced";
            this.m_BtnAdvanced.Size = new System.Drawing.Size(95, 43);
            this.m_BtnAdvanced.TabIndex = 1;
            this.m_BtnAdvanced.Text = "Advanced";
            this.m_BtnAdvanced.UseVisualStyleBackColor = true;
            this.m_BtnAdvanced.Click += new System.EventHandler(this.BtnAdvanced_Click);
            // 
            // CartoonVirtualMan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_TlpVmCartoon);
            this.Name = "CartoonVirtualMan";
            this.Size = new System.Drawing.Size(360, 800);
            this.m_PnlBodyPart.ResumeLayout(false);
            this.m_PnlBodyPart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLowerLimb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSkull)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThorax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbdomen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpperLimb)).EndInit();
            this.m_TlpVmCartoon.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 卡通人（样式3）
        /// </summary>
        private void InitializeComponent_MTU()
        {
            // Unlike the other builders, this one creates and suspends the table before the panel
            // and resumes the table first. Both are released before the control's own
            // ResumeLayout, so neither is left suspended.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CartoonVirtualMan));
            this.m_TlpVmCartoon = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_PnlBodyPart = new Belrorel.Library.MiniControl.MiniPanel();
            this.picLowerLimb = new System.Windows.Forms.PictureBox();
            this.picSpine = new System.Windows.Forms.PictureBox();
            this.picSkull = new System.Windows.Forms.PictureBox();
            this.picThorax = new System.Windows.Forms.PictureBox();
            this.picAbdomen = new System.Windows.Forms.PictureBox();
            this.picUpperLimb = new System.Windows.Forms.PictureBox();
            this.m_BtnOftenUsed = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnAdvanced = new Belrorel.Library.MiniControl.MiniButton();
            this.m_TlpVmCartoon.SuspendLayout();
            this.m_PnlBodyPart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLowerLimb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSkull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThorax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbdomen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpperLimb)).BeginInit();
            this.SuspendLayout();
            // 
            // m_TlpVmCartoon
            // 
            this.m_TlpVmCartoon.AutoConfig = true;
            this.m_TlpVmCartoon.ColumnCount = 2;
            this.m_TlpVmCartoon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpVmCartoon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpVmCartoon.Controls.Add(this.m_PnlBodyPart, 0, 0);
            this.m_TlpVmCartoon.Controls.Add(this.m_BtnOftenUsed, 0, 1);
            this.m_TlpVmCartoon.Controls.Add(this.m_BtnAdvanced, 1, 1);
            this.m_TlpVmCartoon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpVmCartoon.Location = new System.Drawing.Point(0, 0);
            this.m_TlpVmCartoon.Name = "m_TlpVmCartoon";
            this.m_TlpVmCartoon.RowCount = 2;
            this.m_TlpVmCartoon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpVmCartoon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpVmCartoon.Size = new System.Drawing.Size(360, 800);
            this.m_TlpVmCartoon.TabIndex = 1;
            // 
            // m_PnlBodyPart
            // 
            this.m_PnlBodyPart.AutoConfig = true;
            this.m_PnlBodyPart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(214)))), ((int)(((byte)(204)))));
            this.m_PnlBodyPart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_TlpVmCartoon.SetColumnSpan(this.m_PnlBodyPart, 2);
            this.m_PnlBodyPart.Controls.Add(this.picLowerLimb);
            this.m_PnlBodyPart.Controls.Add(this.picSpine);
            this.m_PnlBodyPart.Controls.Add(this.picSkull);
            this.m_PnlBodyPart.Controls.Add(this.picThorax);
            this.m_PnlBodyPart.Controls.Add(this.picAbdomen);
            this.m_PnlBodyPart.Controls.Add(this.picUpperLimb);
            this.m_PnlBodyPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlBodyPart.Location = new System.Drawing.Point(3, 3);
            this.m_PnlBodyPart.Name = "m_PnlBodyPart";
            this.m_PnlBodyPart.Size = new System.Drawing.Size(354, 734);
            this.m_PnlBodyPart.TabIndex = 0;
            // 
            // picLowerLimb
            // 
            this.picLowerLimb.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picLowerLimb.BackColor = System.Drawing.Color.Transparent;
            this.picLowerLimb.Image = ((System.Drawing.Image)(resources.GetObject("picLowerLimb.Image")));
            // Style 3 raises the lower limb to y 398 and shifts the head right, with the skull at
            // x 138 against 89 in style 2.
            this.picLowerLimb.Location = new System.Drawing.Point(85, 398);
            this.picLowerLimb.Name = "picLowerLimb";
            this.picLowerLimb.Size = new System.Drawing.Size(264, 202);
            this.picLowerLimb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLowerLimb.TabIndex = 5;
            this.picLowerLimb.TabStop = false;
            // 
            // picSpine
            // 
            this.picSpine.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picSpine.BackColor = System.Drawing.Color.Transparent;
            this.picSpine.Image = ((System.Drawing.Image)(resources.GetObject("picSpine.Image")));
            this.picSpine.Location = new System.Drawing.Point(153, 176);
            this.picSpine.Name = "picSpine";
            this.picSpine.Size = new System.Drawing.Size(41, 216);
            this.picSpine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSpine.TabIndex = 4;
            this.picSpine.TabStop = false;
            // 
            // picSkull
            // 
            this.picSkull.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picSkull.BackColor = System.Drawing.Color.Transparent;
            this.picSkull.Image = ((System.Drawing.Image)(resources.GetObject("picSkull.Image")));
            // This skull box reaches y 93 + 175 = 268, well into the thorax box starting at 175.
            // Being added earlier, the skull covers that band for mouse input.
            this.picSkull.Location = new System.Drawing.Point(138, 93);
            this.picSkull.Name = "picSkull";
            this.picSkull.Size = new System.Drawing.Size(177, 175);
            this.picSkull.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSkull.TabIndex = 0;
            this.picSkull.TabStop = false;
            // 
            // picThorax
            // 
            this.picThorax.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picThorax.BackColor = System.Drawing.Color.Transparent;
            this.picThorax.Image = ((System.Drawing.Image)(resources.GetObject("picThorax.Image")));
            this.picThorax.Location = new System.Drawing.Point(114, 175);
            this.picThorax.Name = "picThorax";
            this.picThorax.Size = new System.Drawing.Size(157, 134);
            this.picThorax.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picThorax.TabIndex = 2;
            this.picThorax.TabStop = false;
            // 
            // picAbdomen
            // 
            this.picAbdomen.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picAbdomen.BackColor = System.Drawing.Color.Transparent;
            this.picAbdomen.Image = ((System.Drawing.Image)(resources.GetObject("picAbdomen.Image")));
            this.picAbdomen.Location = new System.Drawing.Point(109, 287);
            this.picAbdomen.Name = "picAbdomen";
            this.picAbdomen.Size = new System.Drawing.Size(171, 135);
            this.picAbdomen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picAbdomen.TabIndex = 3;
            this.picAbdomen.TabStop = false;
            // 
            // picUpperLimb
            // 
            this.picUpperLimb.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picUpperLimb.BackColor = System.Drawing.Color.Transparent;
            this.picUpperLimb.Image = ((System.Drawing.Image)(resources.GetObject("picUpperLimb.Image")));
            this.picUpperLimb.Location = new System.Drawing.Point(38, 186);
            this.picUpperLimb.Name = "picUpperLimb";
            this.picUpperLimb.Size = new System.Drawing.Size(340, 269);
            this.picUpperLimb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picUpperLimb.TabIndex = 1;
            this.picUpperLimb.TabStop = false;
            // 
            // m_BtnOftenUsed
            // 
            this.m_BtnOftenUsed.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnOftenUsed.AutoConfig = true;
            this.m_BtnOftenUsed.EnableTimer = false;
            this.m_BtnOftenUsed.FlatAppearance.BorderSize = 0;
            this.m_BtnOftenUsed.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOftenUsed.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOftenUsed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnOftenUsed.Hot = false;
            this.m_BtnOftenUsed.Location = new System.Drawing.Point(42, 748);
            this.m_BtnOftenUsed.LockHot = true;
            this.m_BtnOftenUsed.MaxTimerInterval = 200;
            this.m_BtnOftenUsed.MinTimerInterval = 50;
            this.m_BtnOftenUsed.Name = "m_BtnOftenUsed";
            this.m_BtnOftenUsed.Size = new System.Drawing.Size(95, 43);
            this.m_BtnOftenUsed.TabIndex = 1;
            this.m_BtnOftenUsed.Text = "Often Used";
            this.m_BtnOftenUsed.UseVisualStyleBackColor = true;
            this.m_BtnOftenUsed.Click += new System.EventHandler(this.BtnOftenUsed_Click);
            // 
            // m_BtnAdvanced
            // 
            this.m_BtnAdvanced.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnAdvanced.AutoConfig = true;
            this.m_BtnAdvanced.EnableTimer = false;
            this.m_BtnAdvanced.FlatAppearance.BorderSize = 0;
            this.m_BtnAdvanced.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnAdvanced.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnAdvanced.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnAdvanced.Hot = false;
            this.m_BtnAdvanced.Location = new System.Drawing.Point(222, 748);
            this.m_BtnAdvanced.LockHot = true;
            this.m_BtnAdvanced.MaxTimerInterval = 200;
            this.m_BtnAdvanced.MinTimerInterval = 50;
            this.m_BtnAdvanced.Name = "m_BtnAdvanced";
            this.m_BtnAdvanced.Size = new System.Drawing.Size(95, 43);
            this.m_BtnAdvanced.TabIndex = 1;
            this.m_BtnAdvanced.Text = "Advanced";
            this.m_BtnAdvanced.UseVisualStyleBackColor = true;
            this.m_BtnAdvanced.Click += new System.EventHandler(this.BtnAdvanced_Click);
            // 
            // CartoonVirtualMan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_TlpVmCartoon);
            this.Name = "CartoonVirtualMan";
            this.Size = new System.Drawing.Size(360, 800);
            // The table is resumed before the panel here, the reverse of the other builders. No
            // pass runs until the outer ResumeLayout and the panel's PerformLayout.
            this.m_TlpVmCartoon.ResumeLayout(false);
            this.m_PnlBodyPart.ResumeLayout(false);
            this.m_PnlBodyPart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLowerLimb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSkull)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThorax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbdomen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpperLimb)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        ///     Finalization
        /// </summary>
        ~CartoonVirtualMan()
        {
            // Releases the shared tooltip when the garbage collector finalizes the control.
            // Dispose(bool) leaves the tooltip alone.
            if (m_ToolTip != null)
            {
                m_ToolTip.Dispose();
            }
        }

        #endregion 构造函数

        #region 方法

        /// <summary>
        ///     增加提示
        /// </summary>
        private void SetToolTip()
        {
            // All six hints and both button labels are read from this one localized resource set
            // on each call.
            AppSettingClass appSetting = ConfigManager.DROCUMResource;

            // 设置头部、胸、背部、四肢、腹部、脊柱、下肢的Tips
            m_ToolTip.SetToolTip(picSkull, appSetting["VirtualMan_Btn_PSkull"]);
            // The limb boxes use the Extremities keys, so the resource set needs those key names
            // for the limb hints.
            m_ToolTip.SetToolTip(picUpperLimb, appSetting["VirtualMan_Btn_PUpperExtremities"]);
            m_ToolTip.SetToolTip(picThorax, appSetting["VirtualMan_Btn_PThorax"]);
            m_ToolTip.SetToolTip(picAbdomen, appSetting["VirtualMan_Btn_PAbdomen"]);
            m_ToolTip.SetToolTip(picSpine, appSetting["VirtualMan_Btn_PSpine"]);
            m_ToolTip.SetToolTip(picLowerLimb, appSetting["VirtualMan_Btn_PDownExtremities"]);

            // 设置常用项和高级按钮文本
            m_BtnOftenUsed.Text = appSetting["VirtualMan_Btn_OftenUsed"];
            // Runs after the layout builder, so these localized labels replace the fixed English
            // text set there.
            m_BtnAdvanced.Text = appSetting["VirtualMan_Btn_Advanced"];
        }

        /// <summary>
        ///     实例化
        /// </summary>
        public override void Initialize()
        {
            // 卡通人没有方向
            BodypartImageDict = new Dictionary<PictureBox, string>
                                    {
                                        {picSkull, Constants.CtSkullImgPath},
                                        {picUpperLimb, Constants.CtUpperLimbImgPath},
                                        {picThorax, Constants.CtThoraxImgPath},
                                        {picAbdomen, Constants.CtAbdomenImgPath},
                                        {picSpine, Constants.CtSpineImgPath},
                                        {picLowerLimb, Constants.CtLowerLimbImgPath}
                                    };
            // Inherited loader, called right after the six-entry picture-to-path map above is
            // assigned. The cartoon has no orientation, so each box has a single path.
            LoadVirtualManPictures();

            // Tags are set before the body-part handler is attached. Each Tag holds the matching
            // BodyDescription, or null when the current list lacks that part.
            LoadBodyPart();

            // Must follow the layout builder, since it overwrites the button text the builder set.
            SetToolTip();

            //  绑定人体部位改变事件
            BodyPartChanged += Cartoon_OnBodyPartChanged;

            // Simulates a click with a null sender to start in Often Used mode. Hot becomes true
            // even when nobody has subscribed to OnSelectBodyPart yet. In that case no list is
            // sent, and a later Often Used click returns at the Hot guard until a body-part change
            // or the Advanced button clears it.
            BtnOftenUsed_Click(null, null);
        }

        /// <summary>
        ///     构造人体部位列表
        /// </summary>
        private void LoadBodyPart()
        {
            // 账号策略的BodyParts
            List<BodyDescription> bodyDescriptions = new List<BodyDescription>();

            // View editing takes precedence, so its examined body parts are used even when
            // procedure mode is also on.
            if (WorkFlow.Instance.EditViewFlag)
            {
                bodyDescriptions.AddRange(ConfigManager.View.GetBodyPartExamined());
            }
            else
            {
                // Otherwise procedure mode selects the procedure body parts, and the views'
                // examined body parts are used as the fallback. Cartoon_OnBodyPartChanged and
                // BtnOftenUsed_Click follow the same three-way choice, so the lists they send
                // match these tags.
                bodyDescriptions.AddRange(ProtocolOperation.IsProcedureMode
                                              ? ConfigManager.Procedure.GetBodyPart()
                                              : ConfigManager.View.GetBodyPartExamined());
            }

            // Matching is ordinal and case-insensitive on strName, and the first match wins if the
            // list has duplicates. For example "upper limb" matches "UPPER LIMB", but "UPPER_LIMB"
            // does not and leaves the Tag null.
            picSkull.Tag = bodyDescriptions.FirstOrDefault(b => b.strName.Equals("SKULL", StringComparison.OrdinalIgnoreCase));
            picUpperLimb.Tag = bodyDescriptions.FirstOrDefault(b => b.strName.Equals("UPPER LIMB", StringComparison.OrdinalIgnoreCase));
            picThorax.Tag = bodyDescriptions.FirstOrDefault(b => b.strName.Equals("THORAX", StringComparison.OrdinalIgnoreCase));
            picAbdomen.Tag = bodyDescriptions.FirstOrDefault(b => b.strName.Equals("ABDOMEN", StringComparison.OrdinalIgnoreCase));
            picSpine.Tag = bodyDescriptions.FirstOrDefault(b => b.strName.Equals("SPINE", StringComparison.OrdinalIgnoreCase));
            picLowerLimb.Tag = bodyDescriptions.FirstOrDefault(b => b.strName.Equals("LOWER LIMB", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 切换身体部位
        /// </summary>
        /// <param name="bd">身体部位</param>
        private void Cartoon_OnBodyPartChanged(BodyDescription bd)
        {
            // Clearing both flags means neither list mode is active while a body part is selected.
            // It also re-enables Often Used, whose click returns early while Hot is set.
            m_BtnOftenUsed.Hot = false;
            m_BtnAdvanced.Hot = false;

            // With no subscriber nothing is sent, but the button flags have already been cleared.
            if (OnSelectBodyPart == null)
            {
                return;
            }

            // Same precedence as LoadBodyPart: view editing, then procedure mode, then views. The
            // payload is either a view list or a procedure list for bd.strName, so subscribers
            // must handle both through the object parameter.
            if (WorkFlow.Instance.EditViewFlag)
            {
                OnSelectBodyPart(ConfigManager.View.GetViewsByBodyPart(bd.strName));
            }
            else if (ProtocolOperation.IsProcedureMode)
            {
                OnSelectBodyPart(ConfigManager.Procedure.GetProcedureByBodyPart(bd.strName));
            }
            else
            {
                OnSelectBodyPart(ConfigManager.View.GetViewsByBodyPart(bd.strName));
            }
        }

        /// <summary>
        ///     常用操作
        /// </summary>
        private void BtnOftenUsed_Click(object sender, EventArgs e)
        {
            // Repeated clicks do not resend the same often-used list. The guard lifts only after a
            // body-part change or an Advanced click clears Hot.
            if (m_BtnOftenUsed.Hot)
            {
                return;
            }

            // The inherited selection clear runs before the flags switch to Often Used.
            ClearSelection();
            m_BtnAdvanced.Hot = false;
            m_BtnOftenUsed.Hot = true;

            // The flags are already set at this point, so the mode changes even when no list can
            // be delivered.
            if (OnSelectBodyPart == null)
            {
                return;
            }

            // Same precedence as the body-part handler: view editing first, then procedure mode,
            // then the often-used views.
            if (WorkFlow.Instance.EditViewFlag)
            {
                OnSelectBodyPart(ConfigManager.View.GetOftenUsedViews());
            }
            else if (ProtocolOperation.IsProcedureMode)
            {
                OnSelectBodyPart(ConfigManager.Procedure.GetOftenUsedProcedures());
            }
            else
            {
                OnSelectBodyPart(ConfigManager.View.GetOftenUsedViews());
            }
        }

        /// <summary>
        ///     高级操作
        /// </summary>
        private void BtnAdvanced_Click(object sender, EventArgs e)
        {
            // The flags switch even if the popup ends up empty, which leaves Often Used clickable
            // again.
            m_BtnAdvanced.Hot = true;
            m_BtnOftenUsed.Hot = false;

            AppSettingClass appSetting = ConfigManager.DROCUMResource;

            // Entries are localized labels. AdvancedItem_Click identifies the chosen entry by
            // comparing against the same resource strings.
            var list = new List<string>();

            // 常用操作 - 缝合
            if (ConfigManager.WorkFlowConfig["AddProtocol_Advanced_Stitch"].Ex_IsYes() && CustomDogCheck.Instance.VerifySTITCH(false))
            {
                // Same test the constructor uses for Stitch visibility.
                list.Add(appSetting["VirtualMan_Btn_Stitch"]);
            }

            // 常用操作 - 影像QC
            if (ConfigManager.WorkFlowConfig["AddProtocol_Advanced_QC"].Ex_IsYes() && BusinessLogic.IsUserHasImageQcPrivilege(WorkFlow.Instance.CurrentUser))
            {
                // QC also requires the current user's image QC privilege, which the visibility
                // check in the constructor does not test.
                list.Add(appSetting["VirtualMan_Btn_QC"]);
            }

            // 常用操作 - DE
            if (ConfigManager.WorkFlowConfig["AddProtocol_Advanced_DualEnergy"].Ex_IsYes() && CustomDogCheck.Instance.VerifyDE(false))
            {
                // DualEnergy also requires VerifyDE(false), which the visibility check in the
                // constructor does not test.
                list.Add(appSetting["VirtualMan_Btn_DualEnergy"]);
            }

            // With zero entries no popup is shown, though Advanced is still marked Hot.
            if (list.Count > 0)
            {
                // A shared popup instance, reused on every Advanced click.
                MiniPopupDialog dlg = MiniPopupDialog.Instance;
                Point pointBtnScreen = m_BtnAdvanced.PointToScreen(new Point(0, 0));
                // The popup is 150 wide and count × ItemHeight tall. With two entries and an
                // ItemHeight of 30 it would be 60 px tall.
                dlg.Size = new Size(150, list.Count * dlg.ItemHeight);
                // The popup opens to the right of the button, overlapping its right edge by 3 px,
                // with its bottom level with the button's bottom so it extends upward. For a 95×43
                // button at screen (500, 900) and a 60-tall popup, the location is (592, 883).
                dlg.Location = new Point(pointBtnScreen.X + m_BtnAdvanced.Width - 3,
                                         pointBtnScreen.Y + m_BtnAdvanced.Height - dlg.Height);
                // The chosen entry is passed to AdvancedItem_Click as an object.
                dlg.ShowWindow(this, list, AdvancedItem_Click);
            }
        }

        /// <summary>
        ///     高级操作 - 项点击
        /// </summary>
        private void AdvancedItem_Click(object item)
        {
            AppSettingClass appSetting = ConfigManager.DROCUMResource;

            // The item is identified by its display text. If two labels resolved to the same text,
            // Stitch would win over QC, and QC over DualEnergy. Text matching none of them does
            // nothing.
            string text = item.ToString();

            // 常用操作 - 缝合
            if (text == appSetting["VirtualMan_Btn_Stitch"])
            {
                // The selection is cleared before the subscriber check, so it happens even when
                // nothing is sent.
                ClearSelection();
                if (OnSelectBodyPart == null)
                {
                    return;
                }
                // Advanced entries always send procedure lists, whatever EditViewFlag or procedure
                // mode are, unlike the other handlers.
                OnSelectBodyPart(ConfigManager.Procedure.GetStitchProcedures());
                // Returns so the remaining comparisons are skipped.
                return;
            }

            // 常用操作 - 影像QC
            if (text == appSetting["VirtualMan_Btn_QC"])
            {
                ClearSelection();
                if (OnSelectBodyPart == null)
                {
                    return;
                }
                OnSelectBodyPart(ConfigManager.Procedure.GetQCProcedures());
                return;
            }

            // 常用操作 - DE
            if (text == appSetting["VirtualMan_Btn_DualEnergy"])
            {
                ClearSelection();
                if (OnSelectBodyPart == null)
                {
                    return;
                }
                // Last branch, so no return is needed after it.
                OnSelectBodyPart(ConfigManager.Procedure.GetDualEnergyProcedures());
            }
        }

        /// <summary>
        /// 高级操作按钮的状态
        /// </summary>
        /// <param name="fromExam">曝光操作,是否从机房曝光添加协议调用的</param>
        public void SetAdvancedStatus(bool fromExam)
        {
            // In view editing Advanced is always hidden and Often Used widened, whatever fromExam
            // says.
            if (WorkFlow.Instance.EditViewFlag)
            {
                m_BtnAdvanced.Visible = false;
                m_TlpVmCartoon.SetColumnSpan(m_BtnOftenUsed, 2);
                return;
            }

            // Only a visible button is reconsidered, so nothing here shows it again once hidden.
            // Control.Visible also reads false while a parent is hidden, so a call made before the
            // control is displayed skips this block.
            if (m_BtnAdvanced.Visible)
            {
                if (fromExam)
                {
                    // When called from an exam, the button is hidden if the workflow state is not
                    // "System" and the current work already has a performed protocol code.
                    // Otherwise it keeps its state.
                    if (WorkFlow.CurrentState != "System" && !string.IsNullOrEmpty(ExamAgent.Instance.CurrentWork.PerformedProtocolCodeValue))
                    {
                        m_BtnAdvanced.Visible = false;
                        m_TlpVmCartoon.SetColumnSpan(m_BtnOftenUsed, 2);
                    }
                }
                else
                {
                    // In this branch the button is already visible, so the assignment keeps the
                    // current state.
                    m_BtnAdvanced.Visible = true;
                }
            }
        }

        #endregion 方法

        #region 组件设计器生成的代码

        /// <summary>
        ///     清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here. The shared tooltip is left to the
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base disposal also releases child controls in Controls, which covers the table,
            // panel, pictures and buttons.
            base.Dispose(disposing);
        }

        /// <summary>
        ///     默认卡通人
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CartoonVirtualMan));
            this.m_PnlBodyPart = new Belrorel.Library.MiniControl.MiniPanel();
            this.picLowerLimb = new System.Windows.Forms.PictureBox();
            this.picSpine = new System.Windows.Forms.PictureBox();
            this.picSkull = new System.Windows.Forms.PictureBox();
            this.picThorax = new System.Windows.Forms.PictureBox();
            this.picAbdomen = new System.Windows.Forms.PictureBox();
            this.picUpperLimb = new System.Windows.Forms.PictureBox();
            this.m_TlpVmCartoon = new Belrorel.Library.MiniControl.MiniTableLayoutPanel();
            this.m_BtnOftenUsed = new Belrorel.Library.MiniControl.MiniButton();
            this.m_BtnAdvanced = new Belrorel.Library.MiniControl.MiniButton();
            this.m_PnlBodyPart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLowerLimb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSkull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThorax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbdomen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpperLimb)).BeginInit();
            this.m_TlpVmCartoon.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PnlBodyPart
            // 
            this.m_PnlBodyPart.AutoConfig = true;
            this.m_PnlBodyPart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(214)))), ((int)(((byte)(204)))));
            this.m_PnlBodyPart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_TlpVmCartoon.SetColumnSpan(this.m_PnlBodyPart, 2);
            this.m_PnlBodyPart.Controls.Add(this.picLowerLimb);
            this.m_PnlBodyPart.Controls.Add(this.picSpine);
            this.m_PnlBodyPart.Controls.Add(this.picSkull);
            this.m_PnlBodyPart.Controls.Add(this.picThorax);
            this.m_PnlBodyPart.Controls.Add(this.picAbdomen);
            this.m_PnlBodyPart.Controls.Add(this.picUpperLimb);
            this.m_PnlBodyPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PnlBodyPart.Location = new System.Drawing.Point(3, 3);
            this.m_PnlBodyPart.Name = "m_PnlBodyPart";
            this.m_PnlBodyPart.Size = new System.Drawing.Size(354, 734);
            this.m_PnlBodyPart.TabIndex = 0;
            // 
            // picLowerLimb
            // 
            this.picLowerLimb.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picLowerLimb.BackColor = System.Drawing.Color.Transparent;
            this.picLowerLimb.Image = ((System.Drawing.Image)(resources.GetObject("picLowerLimb.Image")));
            this.picLowerLimb.Location = new System.Drawing.Point(45, 492);
            this.picLowerLimb.Name = "picLowerLimb";
            this.picLowerLimb.Size = new System.Drawing.Size(264, 202);
            this.picLowerLimb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLowerLimb.TabIndex = 5;
            this.picLowerLimb.TabStop = false;
            // 
            // picSpine
            // 
            this.picSpine.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picSpine.BackColor = System.Drawing.Color.Transparent;
            this.picSpine.Image = ((System.Drawing.Image)(resources.GetObject("picSpine.Image")));
            this.picSpine.Location = new System.Drawing.Point(157, 213);
            this.picSpine.Name = "picSpine";
            this.picSpine.Size = new System.Drawing.Size(41, 216);
            this.picSpine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSpine.TabIndex = 4;
            this.picSpine.TabStop = false;
            // 
            // picSkull
            // 
            this.picSkull.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picSkull.BackColor = System.Drawing.Color.Transparent;
            this.picSkull.Image = ((System.Drawing.Image)(resources.GetObject("picSkull.Image")));
            this.picSkull.Location = new System.Drawing.Point(88, 39);
            this.picSkull.Name = "picSkull";
            this.picSkull.Size = new System.Drawing.Size(177, 175);
            this.picSkull.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSkull.TabIndex = 0;
            this.picSkull.TabStop = false;
            // 
            // picThorax
            // 
            this.picThorax.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picThorax.BackColor = System.Drawing.Color.Transparent;
            this.picThorax.Image = ((System.Drawing.Image)(resources.GetObject("picThorax.Image")));
            this.picThorax.Location = new System.Drawing.Point(99, 215);
            this.picThorax.Name = "picThorax";
            this.picThorax.Size = new System.Drawing.Size(157, 134);
            this.picThorax.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picThorax.TabIndex = 2;
            this.picThorax.TabStop = false;
            // 
            // picAbdomen
            // 
            this.picAbdomen.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picAbdomen.BackColor = System.Drawing.Color.Transparent;
            this.picAbdomen.Image = ((System.Drawing.Image)(resources.GetObject("picAbdomen.Image")));
            this.picAbdomen.Location = new System.Drawing.Point(90, 353);
            this.picAbdomen.Name = "picAbdomen";
            this.picAbdomen.Size = new System.Drawing.Size(171, 135);
            this.picAbdomen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picAbdomen.TabIndex = 3;
            this.picAbdomen.TabStop = false;
            // 
            // picUpperLimb
            // 
            this.picUpperLimb.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picUpperLimb.BackColor = System.Drawing.Color.Transparent;
            this.picUpperLimb.Image = ((System.Drawing.Image)(resources.GetObject("picUpperLimb.Image")));
            this.picUpperLimb.Location = new System.Drawing.Point(7, 229);
            this.picUpperLimb.Name = "picUpperLimb";
            this.picUpperLimb.Size = new System.Drawing.Size(340, 269);
            this.picUpperLimb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picUpperLimb.TabIndex = 1;
            this.picUpperLimb.TabStop = false;
            // 
            // m_TlpVmCartoon
            // 
            this.m_TlpVmCartoon.AutoConfig = true;
            this.m_TlpVmCartoon.ColumnCount = 2;
            this.m_TlpVmCartoon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpVmCartoon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_TlpVmCartoon.Controls.Add(this.m_PnlBodyPart, 0, 0);
            this.m_TlpVmCartoon.Controls.Add(this.m_BtnOftenUsed, 0, 1);
            this.m_TlpVmCartoon.Controls.Add(this.m_BtnAdvanced, 1, 1);
            this.m_TlpVmCartoon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TlpVmCartoon.Location = new System.Drawing.Point(0, 0);
            this.m_TlpVmCartoon.Name = "m_TlpVmCartoon";
            this.m_TlpVmCartoon.RowCount = 2;
            this.m_TlpVmCartoon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_TlpVmCartoon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.m_TlpVmCartoon.Size = new System.Drawing.Size(360, 800);
            this.m_TlpVmCartoon.TabIndex = 1;
            // 
            // m_BtnOftenUsed
            // 
            this.m_BtnOftenUsed.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnOftenUsed.AutoConfig = true;
            this.m_BtnOftenUsed.EnableTimer = false;
            this.m_BtnOftenUsed.FlatAppearance.BorderSize = 0;
            this.m_BtnOftenUsed.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOftenUsed.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnOftenUsed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnOftenUsed.Hot = false;
            this.m_BtnOftenUsed.Location = new System.Drawing.Point(42, 748);
            this.m_BtnOftenUsed.LockHot = true;
            this.m_BtnOftenUsed.MaxTimerInterval = 200;
            this.m_BtnOftenUsed.MinTimerInterval = 50;
            this.m_BtnOftenUsed.Name = "m_BtnOftenUsed";
            this.m_BtnOftenUsed.Size = new System.Drawing.Size(95, 43);
            this.m_BtnOftenUsed.TabIndex = 1;
            this.m_BtnOftenUsed.Text = "Often Used";
            this.m_BtnOftenUsed.UseVisualStyleBackColor = true;
            this.m_BtnOftenUsed.Click += new System.EventHandler(this.BtnOftenUsed_Click);
            // 
            // m_BtnAdvanced
            // 
            this.m_BtnAdvanced.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_BtnAdvanced.AutoConfig = true;
            this.m_BtnAdvanced.EnableTimer = false;
            this.m_BtnAdvanced.FlatAppearance.BorderSize = 0;
            this.m_BtnAdvanced.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_BtnAdvanced.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_BtnAdvanced.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_BtnAdvanced.Hot = false;
            this.m_BtnAdvanced.Location = new System.Drawing.Point(222, 748);
            this.m_BtnAdvanced.LockHot = true;
            this.m_BtnAdvanced.MaxTimerInterval = 200;
            this.m_BtnAdvanced.MinTimerInterval = 50;
            this.m_BtnAdvanced.Name = "m_BtnAdvanced";
            this.m_BtnAdvanced.Size = new System.Drawing.Size(95, 43);
            this.m_BtnAdvanced.TabIndex = 1;
            this.m_BtnAdvanced.Text = "Advanced";
            this.m_BtnAdvanced.UseVisualStyleBackColor = true;
            this.m_BtnAdvanced.Click += new System.EventHandler(this.BtnAdvanced_Click);
            // 
            // CartoonVirtualMan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_TlpVmCartoon);
            this.Name = "CartoonVirtualMan";
            this.Size = new System.Drawing.Size(360, 800);
            this.m_PnlBodyPart.ResumeLayout(false);
            this.m_PnlBodyPart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLowerLimb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSkull)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picThorax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAbdomen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpperLimb)).EndInit();
            this.m_TlpVmCartoon.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion 组件设计器生成的代码
    }
}
