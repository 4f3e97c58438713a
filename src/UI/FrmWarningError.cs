/*
 * Shows a borderless message window titled by the caller, registering a mediator keyed by its
 * namespace-qualified form name when built and removing that key when the form closes.
 */
using System.Windows.Forms;

using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI
{
    public partial class FrmWarningError : MiniForm
    {
        public FrmWarningError(string strTitle)
        {
            InitializeComponent();

            // Runs after InitializeComponent, which sets Name; this key must match the one removed
            // on closing.
            MyFacade.getInstance().RegisterCustomMediator(new FrmWarningErrorMediator(GetType().Namespace + "." + Name, this));

            m_LblWarningErrorTitle.Text = strTitle;
        }

        #region 事件
        private void FrmWarningError_FormClosing(object sender, FormClosingEventArgs e)
        {
            MyFacade.getInstance().RemoveCustomMediator(GetType().Namespace + "." + Name);
        }
        #endregion
    }
}
