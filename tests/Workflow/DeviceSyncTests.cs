/*
 * Starts the console through StartedProgram for each test and stops the same main form on dispose,
 * so every test runs against a freshly started program. The first test sends collimator, SID and
 * grid commands through HardwareAgent and the hardware proxy. It pumps the Windows message loop
 * until the agent reports the readings back, then checks what AssembleProcessParameter copies into
 * the process parameter and the view. The second test subscribes to HWWorkModeChanged and checks
 * that a work-mode change is not announced while exposure is disabled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;
using Belrorel.Tests.Start;
using Xunit;

namespace Belrorel.Tests.Workflow
{
    /// <summary>
    /// The values the device stand-in synchronises after the commands of the started console
    /// (collimator, SID, grid) in the process parameter of the next image.
    /// </summary>
    public class DeviceSyncTests : IDisposable
    {
        /// <summary>
        /// The form returned by StartedProgram.Start, kept so that Dispose hands the same instance
        /// to Stop.
        /// </summary>
        private readonly frmMain m_Main;

        public DeviceSyncTests()
        {
            m_Main = StartedProgram.Start();
        }

        public void Dispose()
        {
            StartedProgram.Stop(m_Main);
        }

        [Fact]
        public void TheDevicesCollimatorSidAndGridReachTheProcessParameterAndTheCollimatorOnlyOnce()
        {
            BELROREL_WORK work = new BELROREL_WORK { StudyID = "S1", PerformedProtocolCodeValue = "CHEST_PA_LAT" };
            BELROREL_VIEW view = new BELROREL_VIEW { ViewID = "Chest PA", SeriesInstanceUID = "1.2.826.0.9.7.1", ViewsObject = ConfigManager.View["Chest PA"] };
            BELROREL_LOCAL_IMAGE image = new BELROREL_LOCAL_IMAGE { SeriesInstanceUID = view.SeriesInstanceUID, PrimarySopUID = "1.2.826.0.9.7.1.1" };
            ExamAgent.Instance.CurrentWork = work;
            // Clearing the agent's last readings makes the wait loop below end only on values
            // reported after these commands, not on values left from an earlier test.
            HardwareAgent.Instance.CurrentCollimatorParam = null;
            HardwareAgent.Instance.CurrentGridType = -1;

            // The view's collimator (14INX17IN) goes to the device in millimetres and comes back.
            Assert.True(HardwareAgent.SetCollimatorSize(view.ViewsObject.CollimatorSize));
            Assert.True(HardwareAgent.SetSID(150));
            Assert.True(((HardwareProxy)MyFacade.getInstance().RetrieveProxy(HardwareProxy.NAME)).HW_SetGrid(1, 60, 100f));
            Stopwatch watch = Stopwatch.StartNew();
            // The readings arrive through the message loop, so DoEvents keeps them flowing; the
            // assert fails the test after 10 seconds instead of letting it hang.
            while (HardwareAgent.Instance.CurrentCollimatorParam == null || HardwareAgent.Instance.CurrentGridType != 1)
            {
                Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }

            BELROREL_PROCESS_PARAMETER parameter = new BELROREL_PROCESS_PARAMETER();
            ExamAgent.Instance.AssembleProcessParameter(ref parameter, work, view, image, new BELROREL_IMAGE_INFO());
            // 355.6 x 431.8 mm, whole millimetres as the device message carries them, in cm.
            Assert.Equal(35.5, parameter.Collimator.WIDTH, 3);
            // Worked example: 355.6 mm is carried as 355 mm, which gives 35.5 cm, and 431.8 mm is
            // carried as 431 mm, which gives 43.1 cm.
            Assert.Equal(43.1, parameter.Collimator.HEIGHT, 3);
            // The SID reading is written back to the view as well as to the technique, so both
            // read 150.
            Assert.Equal(150, view.SID);
            Assert.Equal(150, parameter.CurrentTechnical.nSID);
            // Grid type 1 sent through HW_SetGrid ends up on the view as SYN_GRID_PRESENT.
            Assert.Equal("SYN_GRID_PRESENT", view.GridType);

            // Without a new reading the next image takes the view's size.
            ExamAgent.Instance.AssembleProcessParameter(ref parameter, work, view, image, new BELROREL_IMAGE_INFO());
            // The view's unrounded size: 14 in × 25.4 = 355.6 mm = 35.56 cm and 17 in = 431.8 mm =
            // 43.18 cm, so precision 2 is needed here.
            Assert.Equal(35.56, parameter.Collimator.WIDTH, 2);
            Assert.Equal(43.18, parameter.Collimator.HEIGHT, 2);
        }

        [Fact]
        public void WhileTheDeviceHasExposureDisabledTheWorkModeChangeIsHeldBack()
        {
            // Each raise of HWWorkModeChanged appends its argument, so the list records both the
            // number of announcements and their values.
            List<bool> changes = new List<bool>();
            Action<bool> listener = changes.Add;
            HardwareAgent.Instance.HWWorkModeChanged += listener;
            try
            {
                MyFacade.getInstance().SendNotification(HW_NotificationType.NT_HW_NOTIFY_BELROREL_DEVICE_INFOR_DISEXP, "Door open");
                HardwareAgent.Instance.BeginWorkMode();
                // The mode itself is switched on, yet the empty list shows that no event was
                // raised while exposure was disabled.
                Assert.True(HardwareAgent.Instance.CurrentWorkMode);
                Assert.Empty(changes);

                MyFacade.getInstance().SendNotification(HW_NotificationType.NT_HW_NOTIFY_BELROREL_DEVICE_INFOR_ENEXP, "Door closed");
                HardwareAgent.Instance.EndWorkMode();
                // Only EndWorkMode's false is announced; the true held back during BeginWorkMode
                // is not raised later, even once exposure is enabled again.
                Assert.Equal(new[] { false }, changes);
            }
            finally
            {
                // HardwareAgent.Instance is shared, so without this removal the handler would keep
                // collecting changes during later tests.
                HardwareAgent.Instance.HWWorkModeChanged -= listener;
            }
        }
    }
}
