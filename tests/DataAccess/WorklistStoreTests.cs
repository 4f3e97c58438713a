/*
 * Checks stored-study rules through the worklist and view proxies. Each test starts from a reset
 * environment, with the config path pointed at the copied conf folder before any proxy stores or
 * deletes. Store adds a work with one CHEST_PA view through AddWork. The tests cover query
 * filtering, deletes that take a study's work reference, views and images with it, locking and
 * status updates, and view ordering and numbering, all read back through the same proxies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Xunit;

namespace Belrorel.Tests.DataAccess
{
    /// <summary>
    /// Stored-study rules, through the proxies the facade registers, over a fresh database.
    /// </summary>
    public class WorklistStoreTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the constructor's reset and these lookups
        /// run once per test.
        /// </summary>
        private readonly WorklistProxy m_Works;
        private readonly ViewProxy m_Views;

        public WorklistStoreTests()
        {
            // Runs first, so each test gets a fresh database.
            TestEnvironment.Reset();
            // The proxies read WorkIdentityIndex.xml when storing and deleting; under the test
            // host Application.StartupPath is the host's folder, so point at the copied conf.
            ConfigManager.SetAPPPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf") + Path.DirectorySeparatorChar);
            m_Works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            m_Views = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
        }

        /// <summary>
        /// The UID and accession number are derived from the study ID, so each is unique: "S1"
        /// gives "1.2.826.S1" and "AS1". StudyLock starts as UNLOCKED, the value the lock test
        /// expects back after unlocking.
        /// </summary>
        private static BELROREL_WORK NewWork(string studyId, string patientId, string patientName, string regSource, DateTime admitted)
        {
            return new BELROREL_WORK
            {
                StudyID = studyId,
                StudyInstanceUID = "1.2.826." + studyId,
                AccessionNum = "A" + studyId,
                PatientID = patientId,
                PatientName = patientName,
                RegSource = regSource,
                AdmittingTime = admitted,
                StudyLock = "UNLOCKED"
            };
        }

        /// <summary>
        /// Stores the work with one view through WorklistProxy.AddWork (true only when the work
        /// and its views are both stored) and gives the view's series UID.
        /// </summary>
        private string Store(BELROREL_WORK work, BELROREL_WORKREF workRef = null)
        {
            // For "S1" the series is "1.2.826.S1.1", which the view-order test expects as the
            // first view.
            string series = work.StudyInstanceUID + ".1";
            List<BELROREL_VIEW> views = new List<BELROREL_VIEW> { new BELROREL_VIEW { SeriesInstanceUID = series, ViewID = "CHEST_PA" } };
            Assert.True(m_Works.AddWork(work, workRef, views));
            return series;
        }

        private static string[] Ids(IEnumerable<BELROREL_WORK> works)
        {
            // Sorted ordinally, so the assertions don't depend on the order the proxy returns
            // rows.
            return works.Select(w => w.StudyID).OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void FiltersWorksByPreciseOrContainedKeysAdmittingTimeWithOpenEndsAndRegSource()
        {
            Store(NewWork("S1", "P100", "SMITH^JOHN", "W", new DateTime(2024, 3, 1, 9, 0, 0)));
            Store(NewWork("S2", "P1001", "SMITHSON^ANN", "L", new DateTime(2024, 3, 2, 12, 0, 0)));
            Store(NewWork("S3", "Q7", "DOE^JANE", "W", new DateTime(2024, 3, 3, 18, 0, 0)));

            // Null criteria and empty criteria both return every stored work.
            Assert.Equal(new[] { "S1", "S2", "S3" }, Ids(m_Works.GetLocalWorks(null)));
            Assert.Equal(new[] { "S1", "S2", "S3" }, Ids(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA())));

            // Not precise: the key is contained; precise: the whole value; wildcards are literal.
            Assert.Equal(new[] { "S1", "S2" }, Ids(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { PatientID = "P100" })));
            // A precise query drops P1001, which only contains P100.
            Assert.Equal(new[] { "S1" }, Ids(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { PatientID = "P100", IsPreciseQuery = true })));
            // "MITH" lies inside both SMITH^JOHN and SMITHSON^ANN.
            Assert.Equal(new[] { "S1", "S2" }, Ids(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { PatientName = "MITH" })));
            // A precise "SMITH" equals neither full name.
            Assert.Empty(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { PatientName = "SMITH", IsPreciseQuery = true }));
            // No stored name contains a percent sign, so nothing matches.
            Assert.Empty(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { PatientName = "%" }));

            // Admitting time: both ends inclusive, DateTime.MinValue leaves an end open.
            DateTime second = new DateTime(2024, 3, 2, 12, 0, 0);
            // second.Date is 2 March at midnight, so S2 (noon) and S3 (3 March) qualify and S1 (1
            // March) does not.
            Assert.Equal(new[] { "S2", "S3" }, Ids(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { AdmittingTimeStart = second.Date })));
            // S2 sits exactly on the noon end and is still included.
            Assert.Equal(new[] { "S1", "S2" }, Ids(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { AdmittingTimeEnd = second })));
            // With both ends at noon, only S2 falls inside the range.
            Assert.Equal(new[] { "S2" }, Ids(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { AdmittingTimeStart = second, AdmittingTimeEnd = second })));

            // RegSource is a code: it matches exactly (case too) even in a contains query, and
            // combines with the other keys.
            Assert.Equal(new[] { "S1", "S3" }, Ids(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { RegSource = "W" })));
            // The lower-case "w" matches neither S1 nor S3.
            Assert.Empty(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { RegSource = "w" }));
            // Both keys must hold: S1 is "W" but was admitted before 2 March.
            Assert.Equal(new[] { "S3" }, Ids(m_Works.GetLocalWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { RegSource = "W", AdmittingTimeStart = second })));
        }

        [Fact]
        public void DeletingAStudyRemovesItsWorkRefViewsAndLocalImagesOnly()
        {
            BELROREL_WORK gone = NewWork("S1", "P1", "A^B", "L", new DateTime(2024, 1, 5));
            BELROREL_WORK kept = NewWork("S2", "P2", "C^D", "L", new DateTime(2024, 1, 6));
            string goneSeries = Store(gone, new BELROREL_WORKREF { StudyComments = "first" });
            string keptSeries = Store(kept, new BELROREL_WORKREF { StudyComments = "second" });
            // One image per study, so the delete can be seen to take only its own study's image.
            Assert.True(m_Views.AddLocalImage(new BELROREL_LOCAL_IMAGE { PrimarySopUID = "I1", SeriesInstanceUID = goneSeries }));
            Assert.True(m_Views.AddLocalImage(new BELROREL_LOCAL_IMAGE { PrimarySopUID = "I2", SeriesInstanceUID = keptSeries }));
            // AddWork gives the reference row the study's ID.
            Assert.Equal("first", m_Works.GetWorkRef("S1").StudyComments);

            // The delete takes the work, its work reference, its views and its images; the next
            // asserts check each.
            Assert.True(m_Works.DeleteWork(gone));
            Assert.False(m_Works.IsWorkExist("S1"));
            Assert.Null(m_Works.GetWorkRef("S1"));
            Assert.Empty(m_Views.GetViews("S1"));
            Assert.Null(m_Views.GetLocalImage("I1"));
            Assert.Equal(0, m_Views.GetLocalImageCount(goneSeries));
            // Nothing is left to delete, so the second call gives false.
            Assert.False(m_Works.DeleteWork(gone));

            // The other study's work reference, view and image are untouched.
            Assert.Equal("second", m_Works.GetWorkRef("S2").StudyComments);
            Assert.Equal(1, m_Views.GetViewCount("S2"));
            Assert.NotNull(m_Views.GetLocalImage("I2"));
            // An empty study ID matches no stored work.
            Assert.False(m_Works.IsWorkExist(""));

            // The list form removes every study given, with their rows.
            Store(NewWork("S3", "P3", "E^F", "L", new DateTime(2024, 1, 7)));
            // S3 is fetched back from the store. With S1 already gone, deleting S2 and S3 empties
            // the worklist.
            Assert.True(m_Works.DeleteWork(new List<BELROREL_WORK> { kept, m_Works.GetWork("S3") }));
            Assert.Empty(m_Works.GetLocalWorks(null));
            Assert.Null(m_Works.GetWorkRef("S2"));
            Assert.Null(m_Views.GetLocalImage("I2"));
            Assert.Equal(0, m_Views.GetViewCount("S3"));
        }

        [Fact]
        public void LocksStudiesByStudyIdAndUpdatesStatusesByStudyInstanceUid()
        {
            BELROREL_WORK first = NewWork("S1", "P1", "A^B", "L", new DateTime(2024, 2, 1));
            BELROREL_WORK second = NewWork("S2", "P2", "C^D", "L", new DateTime(2024, 2, 2));
            Store(first);
            Store(second);

            // The lock is found by StudyID and changes only S1.
            Assert.True(m_Works.LockStudy(first));
            Assert.Equal("LOCKED", m_Works.GetWork("S1").StudyLock);
            Assert.Equal("UNLOCKED", m_Works.GetWork("S2").StudyLock);
            Assert.True(m_Works.UnlockStudy(first));
            Assert.Equal("UNLOCKED", m_Works.GetWork("S1").StudyLock);
            // S9 was never stored, so there is nothing to lock.
            Assert.False(m_Works.LockStudy(NewWork("S9", "P9", "X^Y", "L", DateTime.Now)));

            // Status updates are keyed by StudyInstanceUID ("1.2.826.S2").
            Assert.True(m_Works.UpdateWorkSendStatus(second.StudyInstanceUID, "SENT"));
            Assert.True(m_Works.UpdateWorkPrintStatus(second.StudyInstanceUID, "PRINTED"));
            Assert.True(m_Works.UpdateWorkReportStatus(second.StudyInstanceUID, "REPORTED"));
            BELROREL_WORK stored = m_Works.GetWork("S2");
            Assert.Equal(new[] { "SENT", "PRINTED", "REPORTED" }, new[] { stored.SendStatus, stored.PrintStatus, stored.ReportStatus });
            stored = m_Works.GetWork("S1");
            // S1's statuses stay null, so the updates touched S2 only.
            Assert.Equal(new string[] { null, null, null }, new[] { stored.SendStatus, stored.PrintStatus, stored.ReportStatus });
            // The key is the StudyInstanceUID, not the StudyID.
            Assert.False(m_Works.UpdateWorkSendStatus("S1", "SENT"));
            // The failed update left S1 unchanged.
            Assert.Null(m_Works.GetWork("S1").SendStatus);
        }

        [Fact]
        public void GivesAStudysViewsBySeriesNumberAndNumbersAddedViewsAfterThem()
        {
            Store(NewWork("S1", "P1", "A^B", "L", new DateTime(2024, 4, 1)));
            // The stored view (series number 1) is followed by views stored out of order.
            Assert.True(m_Views.AddView(new BELROREL_VIEW { StudyID = "S1", SeriesInstanceUID = "V3", SeriesNumber = 3 }));
            Assert.True(m_Views.AddView(new BELROREL_VIEW { StudyID = "S1", SeriesInstanceUID = "V2", SeriesNumber = 2 }));
            // X1 belongs to S2, which is not stored; it must not appear among S1's views.
            Assert.True(m_Views.AddView(new BELROREL_VIEW { StudyID = "S2", SeriesInstanceUID = "X1", SeriesNumber = 0 }));

            // Comes back by series number 1, 2, 3, although V3 was stored before V2.
            Assert.Equal(new[] { "1.2.826.S1.1", "V2", "V3" }, m_Views.GetViews("S1").Select(v => v.SeriesInstanceUID).ToArray());
            Assert.Empty(m_Views.GetViews("S0"));

            // New views continue after the stored ones and come back in that order.
            BELROREL_WORK work = m_Works.GetWork("S1");
            // With series numbers up to 3 already stored, V4 and V5 are numbered 4 and 5 in list
            // order.
            Assert.True(m_Views.AddViewsByWork(work, new List<BELROREL_VIEW> { new BELROREL_VIEW { SeriesInstanceUID = "V4" }, new BELROREL_VIEW { SeriesInstanceUID = "V5" } }));
            // LoadViewImageByWork gives the same series-number order, now with the two added
            // views.
            Assert.Equal(new[] { "1.2.826.S1.1", "V2", "V3", "V4", "V5" }, m_Views.LoadViewImageByWork("S1").Select(v => v.SeriesInstanceUID).ToArray());
            Assert.Equal(5, m_Views.GetView("V5").SeriesNumber);

            // A view's images go with it unless the caller keeps them.
            Assert.True(m_Views.AddLocalImage(new BELROREL_LOCAL_IMAGE { PrimarySopUID = "I4", SeriesInstanceUID = "V4" }));
            Assert.True(m_Views.AddLocalImage(new BELROREL_LOCAL_IMAGE { PrimarySopUID = "I5", SeriesInstanceUID = "V5" }));
            // false keeps the view's images, so I4 stays.
            Assert.True(m_Views.DeleteView("V4", false));
            Assert.NotNull(m_Views.GetLocalImage("I4"));
            // The default deletes the view's images too, so I5 goes.
            Assert.True(m_Views.DeleteView("V5"));
            Assert.Null(m_Views.GetLocalImage("I5"));
            // V5 is already gone, so this delete gives false.
            Assert.False(m_Views.DeleteView("V5"));
        }
    }
}
