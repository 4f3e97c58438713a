using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using Xunit;

namespace Belrorel.Tests.Start
{
    [Collection("Program")]
    public class StartTests
    {
        private readonly StartedProgram m_Program;

        public StartTests(StartedProgram program)
        {
            m_Program = program;
        }

        [Fact]
        public void StartsBehindTheRefusedLicenceAndSwitchesScreens()
        {
            frmMain main = m_Program.Main;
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

            // The start showed the first screen.
            Assert.Contains(Application.OpenForms.OfType<frmChild>(), f => f.Text == "NewPatient");
            MessageExchange.NextStep("Local", "NewPatient");
            MessageExchange.NextStep("NewPatient", "Local");
            Application.DoEvents();
            Assert.Equal("Local", WorkFlow.CurrentState);
            Assert.Equal("Local", frmMain.CurrentChildForm.Text);
            // A switch to a screen that no layout names changes nothing.
            MessageExchange.NextStep("Local", "Nowhere");
            Assert.Equal("Local", WorkFlow.CurrentState);
        }
    }
}
