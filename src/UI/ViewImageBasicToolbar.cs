/*
 * A row of image-view buttons whose clicks are forwarded to an IViewImage given through SetViewer.
 * The host first calls SetViewer, then SetToolVisible, which assigns localized tooltips and takes
 * the unwanted buttons out of the flow panel. Every view handler reads _view, so SetViewer has to
 * run before the first click; with _view still null a click throws NullReferenceException. The one
 * button not tied to the viewer asks HardwareAgent for the last acquisition data, shows a
 * confirmation and logs any exception.
 */
using System;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;
namespace Belrorel.Library.MVC.UI
{
    public partial class ViewImageBasicToolbar : UserControl
    {

        /// <summary>
        /// The viewer that receives every view command; it stays null until SetViewer is called.
        /// </summary>
        private IViewImage _view;
        /// <summary>
        /// The tooltip texts are set only in SetToolTip, so buttons have no tooltips until
        /// SetToolVisible has run.
        /// </summary>
        private MiniToolTip m_ToolTip = new MiniToolTip();

        public ViewImageBasicToolbar()
        {
            InitializeComponent();


        }

        /// <summary>
        /// Replaces the target outright, so clicks after this call go to the new viewer and never
        /// to the old one.
        /// </summary>
        public void SetViewer(IViewImage viewer)
        {
            _view = viewer;
        }

        /// <summary>
        /// 设定工具栏显示与隐藏
        /// </summary>
        public void SetToolVisible(
            bool point, bool pan, bool magnify, bool zoom, bool zoomin, bool zoomout,
            bool samemagnification,
            bool fitwindow, bool pixeltopixel, bool truesize,
            bool rotateL90, bool rotateR90, bool flipH, bool flipV, bool invert,
            bool reset, bool savelastdata)
        {
            // Tooltips are assigned before any removal, so even the buttons removed below carry
            // one; each call re-reads every text from the resource.
            SetToolTip();
            // The flags follow the panel's left-to-right order, each turning one button on or off.
            SetVisible(m_BtnPoint, point);
            SetVisible(m_BtnPan, pan);
            SetVisible(m_BtnMagnify, magnify);
            SetVisible(m_BtnZoom, zoom);
            
            SetVisible(m_BtnZoomIn, zoomin);
            SetVisible(m_BtnZoomOut, zoomout);
            SetVisible(m_BtnSameMagnification, samemagnification);
            SetVisible(m_BtnFitWindow, fitwindow);
            SetVisible(m_BtnPixeltoPixel, pixeltopixel);
            SetVisible(m_BtnTrueSize, truesize);
            SetVisible(m_BtnRotateLeft, rotateL90);
            SetVisible(m_BtnRotateRight, rotateR90);
            SetVisible(m_BtnFlipHorizontal, flipH);
            SetVisible(m_BtnFlipVertical, flipV);
            SetVisible(m_BtnInvert, invert);
            SetVisible(m_BtnReset, reset);
            SetVisible(m_BtnGetLastAcquisitionData, savelastdata);
        }

        /// <summary>
        /// 按钮状态设为显示或隐藏
        /// </summary>
        /// <param name="b">为true时显示,为false隐藏</param>
        private void SetVisible(Control c, bool b)
        {
            // Only false acts: true never re-adds a button, so a button removed by an earlier call
            // stays gone when a later call passes true. The FlowLayoutPanel then moves the
            // remaining buttons left to close the gap.
            if (!b)
            {
                m_FlpPanel.Controls.Remove(c);
            }

        }
        /// <summary>
        /// 指针
        /// </summary>
        private void m_BtnPoint_Click(object sender, EventArgs e)
        {
            // Each view handler below holds no state of its own and only forwards the click to the
            // viewer.
            _view.Point();
        }

        /// <summary>
        /// Pan图片
        /// </summary>
        private void m_BtnPan_Click(object sender, EventArgs e)
        {
            _view.Pan();
        }

        /// <summary>
        /// 放大镜
        /// </summary>
        private void m_BtnMagnify_Click(object sender, EventArgs e)
        {
            _view.Magnify();
        }

        /// <summary>
        /// 放缩
        /// </summary>
        private void m_BtnZoom_Click(object sender, EventArgs e)
        {
            _view.Zoom();
        }

        /// <summary>
        /// 放大
        /// </summary>
        private void m_BtnZoomIn_Click(object sender, EventArgs e)
        {
            _view.ZoomIn();
        }

        /// <summary>
        /// 缩小
        /// </summary>
        private void m_BtnZoomOut_Click(object sender, EventArgs e)
        {
            _view.ZoomOut();
        }

        /// <summary>
        /// Has no summary; it forwards to the viewer's SameMagnification in the same way as the
        /// others.
        /// </summary>
        private void m_BtnSameMagnification_Click(object sender, EventArgs e)
        {
            _view.SameMagnification();
        }


        /// <summary>
        /// 适合窗口
        /// </summary>
        private void m_BtnFitWindow_Click(object sender, EventArgs e)
        {
            _view.FitWindow();
        }

        /// <summary>
        /// 1：1原大显示
        /// </summary>
        private void m_BtnPixeltoPixel_Click(object sender, EventArgs e)
        {
            _view.PixelToPixel();
        }

        /// <summary>
        /// 实际大小（真正原大显示）
        /// </summary>
        private void m_BtnTrueSize_Click(object sender, EventArgs e)
        {
            _view.TrueSize();
        }

        /// <summary>
        /// 向左旋转90度
        /// </summary>
        private void m_BtnRotateLeft_Click(object sender, EventArgs e)
        {
            _view.RotateL90();
        }

        /// <summary>
        /// 向右旋转90度
        /// </summary>
        private void m_BtnRotateRight_Click(object sender, EventArgs e)
        {
            _view.RotateR90();
        }

        /// <summary>
        /// 翻转
        /// </summary>
        private void m_BtnFlipHorizontal_Click(object sender, EventArgs e)
        {
           _view.FlipHorizontal();
        }

        /// <summary>
        /// Sends the vertical flip, while the summary above the previous handler covers the
        /// horizontal one.
        /// </summary>
        private void m_BtnFlipVertical_Click(object sender, EventArgs e)
        {
            _view.FlipVertical();
        }

        /// <summary>
        /// 负像
        /// </summary>
        private void m_BtnInvert_Click(object sender, EventArgs e)
        {
            _view.Invert();
        }

        /// <summary>
        /// 复位
        /// </summary>
        private void m_BtnReset_Click(object sender, EventArgs e)
        {
            _view.Reset();
        }
        /// <summary>
        /// Unlike the view buttons, this one does not use _view, so it still works before SetViewer
        /// is called.
        /// </summary>
        private void m_BtnGetLastAcquisitionData_Click(object sender, EventArgs e)
        {   
            try
            {
                // If this throws, the message below is skipped and the user sees nothing; the
                // exception is only logged.
                HardwareAgent.Instance.GetLastAcquisitionData();
                // A null owner is passed, and the text and button caption both come from the
                // DROCUMResource table.
                MsgBox.ShowOk(null, ConfigManager.DROCUMResource["Process_MsgBox_GetLastAcquistionData_Complete"]
                    , string.Empty, ConfigManager.DROCUMResource["MsgBox_Ok"]);
            }
            catch (Exception ex)
            {
                // The class name is given as the log source, so these errors can be found by that
                // tag.
                Loggers.LogForException.error(ex.ToString(), "ViewImageBasicToolbar");
            }
        }

        /// <summary>
        /// Looks up the resource table once and keys each button to one text; a key missing from
        /// the table fails here, before SetToolVisible removes any button.
        /// </summary>
        private void SetToolTip()
        {
            var file = ConfigManager.DROCUMResource;
            m_ToolTip.SetToolTip(m_BtnPoint, file["View_Btn_Pointer"]);
            m_ToolTip.SetToolTip(m_BtnPan, file["Process_Btn_Pan"]);
            m_ToolTip.SetToolTip(m_BtnMagnify, file["View_Btn_Magnifier"]);
            m_ToolTip.SetToolTip(m_BtnZoom, file["Process_Btn_Zoom"]);

            m_ToolTip.SetToolTip(m_BtnZoomIn, file["Process_Btn_ZoomIn"]);
            m_ToolTip.SetToolTip(m_BtnZoomOut, file["Process_Btn_ZoomOut"]);
            m_ToolTip.SetToolTip(m_BtnSameMagnification, file["Print_Btn_SameMagnification"]);
            m_ToolTip.SetToolTip(m_BtnFitWindow, file["Process_Btn_FitWindow"]);
            m_ToolTip.SetToolTip(m_BtnPixeltoPixel, file["Process_Btn_OriginalSize"]);
            m_ToolTip.SetToolTip(m_BtnTrueSize, file["Print_Btn_TrueSize"]);

            m_ToolTip.SetToolTip(m_BtnRotateLeft, file["Process_Btn_RotateL90"]);
            m_ToolTip.SetToolTip(m_BtnRotateRight, file["Process_Btn_RotateR90"]);
            m_ToolTip.SetToolTip(m_BtnFlipHorizontal, file["Process_Btn_HorizontalFlip"]);
            m_ToolTip.SetToolTip(m_BtnFlipVertical, file["Process_Btn_VeticalFlip"]);
            m_ToolTip.SetToolTip(m_BtnInvert, file["Process_Btn_Invert"]);
            m_ToolTip.SetToolTip(m_BtnReset, file["Process_Btn_ResetToInitialImage"]);
            // Also sets a tooltip for the acquisition button, the only button whose Designer setup
            // gives it no Text.
            m_ToolTip.SetToolTip(m_BtnGetLastAcquisitionData, file["Process_Btn_GetLastAcquisitionData"]);

        }
    }
}
