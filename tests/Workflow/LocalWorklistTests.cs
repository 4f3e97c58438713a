/*
 * Sends NT_LocalWorklistCommand through the facade and catches the NT_RefreshLocalWorklist answer
 * with a test mediator that records each list it gets. The constructor sets up a fresh database
 * and registers the mediator. Dispose removes the mediator so that it stops collecting answers
 * after the test. The asserts read the answers right after each send, so the answer has arrived by
 * the time SendNotification returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Xunit;

namespace Belrorel.Tests.Workflow
{
    /// <summary>
    /// The local study list as the Local screen gets it: NT_LocalWorklistCommand runs
    /// LocalWorklistCommand, which answers with NT_RefreshLocalWorklist.
    /// </summary>
    public class LocalWorklistTests : IDisposable
    {
        private readonly WorklistProxy m_Works;
        /// <summary>
        /// Registered under a fixed name, which is how Dispose finds it again for removal.
        /// </summary>
        private readonly RefreshMediator m_Mediator = new RefreshMediator();

        public LocalWorklistTests()
        {
            TestEnvironment.Reset();
            ConfigManager.SetAPPPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf") + Path.DirectorySeparatorChar);
            m_Works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            MyFacade.getInstance().RegisterCustomMediator(m_Mediator);
        }

        public void Dispose()
        {
            MyFacade.getInstance().RemoveCustomMediator(m_Mediator.MediatorName);
        }

        [Fact]
        public void TheCommandRefreshesTheListWithTheStoredWorksThatMatchTheCriteria()
        {
            foreach (string pid in new[] { "P1", "P2" })
            {
                // Two works, each with a single Chest PA view and the registration source L.
                BELROREL_WORK work = new BELROREL_WORK { PatientID = pid, PatientName = "Doe^" + pid, RegSource = "L", AdmittingTime = DateTime.Now };
                Assert.True(m_Works.AddWork(work, new List<BELROREL_VIEW> { new BELROREL_VIEW { ViewID = "Chest PA" } }));
            }

            MyFacade.getInstance().SendNotification("NT_LocalWorklistCommand",
                new BELROREL_WORKLIST_QUERY_CRITERIA { PatientID = "P2", IsPreciseQuery = true });
            // The outer Single checks that exactly one answer arrived, and the inner one checks
            // that the precise query on P2 matched only one work.
            BELROREL_WORK found = Assert.Single(Assert.Single(m_Mediator.Received));
            Assert.Equal("Doe^P2", found.PatientName);
            // AddWork gave the blank study ID, study UID and 16-digit accession number.
            Assert.Matches("^[0-9]{16}$", found.StudyID);
            Assert.Matches("^[0-9]{16}$", found.AccessionNum);
            Assert.False(string.IsNullOrEmpty(found.StudyInstanceUID));

            // A body that is no criteria lists every stored work.
            MyFacade.getInstance().SendNotification("NT_LocalWorklistCommand", "refresh");
            // Index 1 is the second answer; comparing arrays also checks the order, P1 before P2.
            Assert.Equal(new[] { "P1", "P2" }, m_Mediator.Received[1].Select(w => w.PatientID).ToArray());
        }

        private class RefreshMediator : Mediator
        {
            public readonly List<List<BELROREL_WORK>> Received = new List<List<BELROREL_WORK>>();

            public RefreshMediator()
                : base("Belrorel.Tests.Workflow.RefreshMediator")
            {
            }

            public override IList<string> ListNotificationInterests()
            {
                return new List<string> { "NT_RefreshLocalWorklist" };
            }

            public override void HandleNotification(INotification notification)
            {
                // The body is cast directly, so an answer whose body is not a List of
                // BELROREL_WORK would throw here.
                Received.Add((List<BELROREL_WORK>)notification.Body);
            }
        }
    }
}
