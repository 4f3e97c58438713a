using System.Windows.Forms;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using Xunit;

namespace Belrorel.Tests.Start
{
    public class StartTests
    {
        [Fact]
        public void StartsBehindTheRefusedLicenceAndSwitchesScreens()
        {
            TestEnvironment.Reset();
            TestEnvironment.NewLicenceMonitor();
            frmMain main = Program.Start();
            try
            {
                MyFacade facade = MyFacade.getInstance();
                foreach (string proxy in new[] { Card2Proxy.NAME, UserProxy.NAME, WorklistProxy.NAME, ViewProxy.NAME, DicomProxy.NAME, ReportsProxy.NAME, HardwareProxy.NAME })
                {
                    Assert.NotNull(facade.RetrieveProxy(proxy));
                }
                Assert.Same(main, WorkFlow.MainForm);
                // The manager account is created on the empty database and logged on.
                Assert.Equal("mgr", WorkFlow.Instance.CurrentUser.Userid);

                // No dongle: the key check and the feature checks refuse.
                Assert.Equal(-1, CustomDogCheck.Instance.VerifyKey());
                Assert.False(CustomDogCheck.Instance.VerifyPACS(false));
                Assert.False(CustomDogCheck.Instance.VerifySTITCH(false));

                Assert.Equal("NewPatient", WorkFlow.CurrentState);
                MessageExchange.NextStep("NewPatient", "Local");
                Application.DoEvents();
                Assert.Equal("Local", WorkFlow.CurrentState);
                Assert.Equal("Local", frmMain.CurrentChildForm.Text);
                // A switch to a screen that no layout names changes nothing.
                MessageExchange.NextStep("Local", "Nowhere");
                Assert.Equal("Local", WorkFlow.CurrentState);
            }
            finally
            {
                WorkFlow.Instance.StopServer();
                main.Close();
            }
        }
    }
}
