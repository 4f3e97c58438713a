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
    /// The report screen's statistics (ReportsProxy), computed from the works, views and images
    /// stored through the worklist and view proxies.
    /// </summary>
    public class StatisticQueryTests
    {
        private readonly WorklistProxy m_Works;
        private readonly ViewProxy m_Views;
        private readonly ReportsProxy m_Reports;

        public StatisticQueryTests()
        {
            TestEnvironment.Reset();
            ConfigManager.SetAPPPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf") + Path.DirectorySeparatorChar);
            m_Works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            m_Views = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
            m_Reports = (ReportsProxy)MyFacade.getInstance().RetrieveProxy(ReportsProxy.NAME);
        }

        /// <summary>
        /// Stores a study with one view per body part given ("!" in front = not exposed), then
        /// exposes the views as the exam does.
        /// </summary>
        private void StoreStudy(string studyId, string patientId, string operatorName, DateTime admitted, params string[] bodyParts)
        {
            BELROREL_WORK work = new BELROREL_WORK
            {
                StudyID = studyId,
                StudyInstanceUID = "1.2." + studyId,
                AccessionNum = "A" + studyId,
                PatientID = patientId,
                Operatename = operatorName,
                AdmittingTime = admitted
            };
            List<BELROREL_VIEW> views = bodyParts.Select((part, i) => new BELROREL_VIEW { SeriesInstanceUID = studyId + "." + i, BodyPart = part.TrimStart('!') }).ToList();
            Assert.True(m_Works.AddWork(work, views));
            for (int i = 0; i < bodyParts.Length; i++)
            {
                if (!bodyParts[i].StartsWith("!", StringComparison.Ordinal))
                {
                    BELROREL_VIEW view = m_Views.GetView(studyId + "." + i);
                    view.ExposeStatus = "EXPOSED";
                    Assert.True(m_Views.UpdateView(view));
                }
            }
        }

        /// <summary>
        /// Stores an accepted image; a reject reason given rejects it afterwards.
        /// </summary>
        private void StoreImage(string sopUid, string seriesUid, string rejectReason = null)
        {
            Assert.True(m_Views.AddLocalImage(new BELROREL_LOCAL_IMAGE { PrimarySopUID = sopUid, SeriesInstanceUID = seriesUid, ImageStatus = "ACCEPT", Comments = rejectReason }));
            if (rejectReason != null)
            {
                Assert.True(m_Views.UpdataLocalImageRejectStatus(sopUid, seriesUid));
            }
        }

        [Fact]
        public void ComputesDailyRejectBodyPartAndBookStatisticsFromStoredRowsWithinTheSpan()
        {
            StoreStudy("S1", "P1", "op1", new DateTime(2024, 5, 1, 9, 0, 0), "CHEST", "!HAND");
            StoreImage("I1", "S1.0");
            StoreImage("I2", "S1.0", "Motion");
            StoreStudy("S2", "P2", "op2", new DateTime(2024, 5, 1, 15, 0, 0), "HAND");
            StoreImage("I3", "S2.0", "Motion");
            StoreImage("I4", "S2.0", "Position");
            StoreStudy("S3", "P1", "op1", new DateTime(2024, 5, 2, 10, 0, 0), "CHEST");
            StoreImage("I5", "S3.0");
            // Outside the span.
            StoreStudy("S0", "P1", "op1", new DateTime(2024, 4, 30, 23, 59, 59), "CHEST");
            StoreImage("I0", "S0.0", "Motion");

            BELROREL_STATISTIC_WORKINFO_QUERY span = new BELROREL_STATISTIC_WORKINFO_QUERY { StartTime = new DateTime(2024, 5, 1), EndTime = new DateTime(2024, 5, 2, 23, 59, 59) };

            // Per day: works, exposed views, accepted and rejected images.
            Assert.Equal(new[] { "2024-05-01:2/2/1/3", "2024-05-02:1/1/1/0" },
                m_Reports.GetStatisticWorkInfo(span).Select(d => string.Format("{0:yyyy-MM-dd}:{1}/{2}/{3}/{4}", d.Date, d.WorkCount, d.ExposedViewCount, d.AcceptedImageCount, d.RejectedImageCount)).ToArray());
            Assert.Equal(new[] { "2024-04-30", "2024-05-01", "2024-05-02" },
                m_Reports.GetStatisticWorkInfo(new BELROREL_STATISTIC_WORKINFO_QUERY()).Select(d => d.Date.ToString("yyyy-MM-dd")).ToArray());

            // Rejected images per reason, most frequent first.
            Assert.Equal(new[] { "Motion=2", "Position=1" },
                m_Reports.GetStatisticRejectReason(span).Select(r => r.RejectReason + "=" + r.RejectCount).ToArray());

            // Exposed views (the unexposed HAND view doesn't count) and rejected images per part.
            Assert.Equal(new[] { "CHEST:2/1", "HAND:1/2" },
                m_Reports.GetStatisticBodyPart(span).Select(b => string.Format("{0}:{1}/{2}", b.BodyPart, b.ExposedViewCount, b.RejectedImageCount)).ToArray());

            // The X-ray book: a line per study by admitting time, filtered by patient or operator.
            BELROREL_STATISTIC_XRAYBOOKINFO_QUERY book = new BELROREL_STATISTIC_XRAYBOOKINFO_QUERY { StartTime = span.StartTime, EndTime = span.EndTime, PatientID = "P1" };
            Assert.Equal(new[] { "S1:1/1/1", "S3:1/1/0" },
                m_Reports.GetStatisticXRayBookInfo(book).Select(b => string.Format("{0}:{1}/{2}/{3}", b.StudyID, b.ExposedViewCount, b.AcceptedImageCount, b.RejectedImageCount)).ToArray());
            book.PatientID = null;
            book.Operatename = "op2";
            Assert.Equal(new[] { "S2" }, m_Reports.GetStatisticXRayBookInfo(book).Select(b => b.StudyID).ToArray());
        }
    }
}
