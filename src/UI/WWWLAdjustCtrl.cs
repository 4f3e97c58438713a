using System;
using System.Windows.Forms;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.MiniControl;
namespace Belrorel.Library.MVC.UI
{
    /// <summary>
    /// This is the CTRL of window level and window width related tools.
    /// 窗宽窗位调节控件类，实现窗宽、窗位调节的一组工具类
    /// </summary>
    public partial class WWWLAdjustCtrl : UserControl
    {
        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public WWWLAdjustCtrl()
        {
            InitializeComponent();
        }


        #endregion

        #region IControlInterface 成员

        /// <summary>
        /// Initialize this control.
        /// 初始化函数
        /// </summary>
        /// <param name="viewer">the display screen接口对象</param>
        public void Initialize(IViewImage viewer)
        {
            // Must run before any button press. Until then _viewer is null and every handler
            // throws NullReferenceException.
            _viewer = viewer;
        }

        #endregion

        #region event handler

        /// <summary>
        /// 增加窗宽
        /// </summary>
        /// <param name="sender">事件触发对象(button)</param>
        /// <param name="e">与该事件对应的数据(对mieButton而言，绝大多数情况可以忽略)</param>
        private void m_BtnDecreaseWW_Click(object sender, System.EventArgs e)
        {
            // Runs on both Click and MouseDownPress, so a held button repeats the change. The step
            // is read again on every call. This button carries the lower-contrast tooltip and
            // calls IncreaseWW.
            _viewer.IncreaseWW(BusinessLogic.GetWWWLStep());
        }

        /// <summary>
        /// 减小窗宽
        /// </summary>
        /// <param name="sender">事件触发对象(button)</param>
        /// <param name="e">与该事件对应的数据(对mieButton而言，绝大多数情况可以忽略)</param>
        private void m_BtnIncreaseWW_Click(object sender, System.EventArgs e)
        {
            // This button carries the higher-contrast tooltip and calls DecreaseWW.
            _viewer.DecreaseWW(BusinessLogic.GetWWWLStep());
        }
        /// <summary>
        /// 减小窗位
        /// </summary>
        /// <param name="sender">事件触发对象(button)</param>
        /// <param name="e">与该事件对应的数据(对mieButton而言，绝大多数情况可以忽略)</param>
        private void m_BtnDecreaseWL_Click(object sender, System.EventArgs e)
        {
            _viewer.DecreaseWL(BusinessLogic.GetWWWLStep());
        }

        /// <summary>
        /// 增加窗位
        /// </summary>
        /// <param name="sender">事件触发对象(button)</param>
        /// <param name="e">与该事件对应的数据(对mieButton而言，绝大多数情况可以忽略)</param>
        private void m_BtnIncreaseWL_Click(object sender, System.EventArgs e)
        {
            _viewer.IncreaseWL(BusinessLogic.GetWWWLStep());
        }

        private IViewImage _viewer;

        /// <summary>
        /// 按钮提示信息
        /// </summary>
        MiniToolTip m_ToolTip = new MiniToolTip();

        /// <summary>
        /// 控件加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WWWLAdjustCtrl_Load(object sender, EventArgs e)
        {
            // Tooltip texts are looked up once, when the control loads. Each key must match its
            // button's contrast or brightness direction.
            AppSettingClass _ips = ConfigManager.DROCUMResource;
            //降低对比度
            m_ToolTip.SetToolTip(this.m_BtnDecreaseWW, _ips["Process_Btn_DecreaseContrast"]);
            //提高对比度
            m_ToolTip.SetToolTip(this.m_BtnIncreaseWW, _ips["Process_Btn_IncreaseContrast"]);
            //降低亮度
            m_ToolTip.SetToolTip(this.m_BtnDecreaseWL, _ips["Process_Btn_DecreaseBrightness"]);
            //提高亮度
            m_ToolTip.SetToolTip(this.m_BtnIncreaseWL, _ips["Process_Btn_IncreaseBrightness"]);
        }


        #endregion

    }
}
