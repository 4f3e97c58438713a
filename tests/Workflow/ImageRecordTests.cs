/*
 * Checks how BusinessLogic and ExamAgent keep the local image records held through ViewProxy in
 * step with the image files. Each test starts on a fresh database from TestEnvironment.Reset and
 * loads the configuration and the manager's profile. It stores its images under one series. File
 * paths come from delegates passed into BusinessLogic, so a test decides whether the named file
 * exists, and the record changes only when it does. The exam test runs a whole cycle: copying a
 * view, rejecting its image and recovering it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Xunit;

namespace Belrorel.Tests.Workflow
{
    /// <summary>
    /// The local image records that processing (BusinessLogic) and the exam (ExamAgent) keep in
    /// step with the image files, through ViewProxy.
    /// </summary>
    public class ImageRecordTests
    {
        /// <summary>
        /// Every image stored by a test shares this series UID, so GetImages(Series) counts all of
        /// that test's images.
        /// </summary>
        private const string Series = "1.2.826.0.9.1";
        private readonly ViewProxy m_Views;

        public ImageRecordTests()
        {
            TestEnvironment.Reset();
            ConfigManager.SetAPPPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf") + Path.DirectorySeparatorChar);
            // Logged on as the default manager account and its profile loaded, as the start does;
            // the profile makes the configured views available.
            WorkFlow.Instance.CurrentUser = new BELROREL_USER { Userid = "mgr", Username = "mgr", Userlevel = "M" };
            Assert.True(ConfigManager.InitProfile());
            m_Views = (ViewProxy)MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME);
        }

        private BELROREL_LOCAL_IMAGE StoreImage(string sopUid)
        {
            // Stored as UNACCEPT so that each later status change can be seen; a failed
            // AddLocalImage fails the test here.
            BELROREL_LOCAL_IMAGE image = new BELROREL_LOCAL_IMAGE { SeriesInstanceUID = Series, PrimarySopUID = sopUid, ImageStatus = "UNACCEPT" };
            Assert.True(m_Views.AddLocalImage(image));
            return image;
        }

        private static string WriteFile(string name)
        {
            string file = Path.Combine(TestEnvironment.Folder, name);
            // The content is just the name; only the file's existence matters to the code under
            // test.
            File.WriteAllText(file, name);
            return file;
        }

        [Fact]
        public void AcceptAndRejectOfARawImageUpdateTheRecordOnlyWhenTheWrittenFileExists()
        {
            BELROREL_LOCAL_IMAGE image = StoreImage("1.2.826.0.9.1.1");

            // The delegate names a file that is never written, so the record keeps its UNACCEPT
            // status.
            BusinessLogic.AcceptRawImage(image, () => Path.Combine(TestEnvironment.Folder, "missing.dcm"));
            Assert.Equal("UNACCEPT", m_Views.GetLocalImage(image.PrimarySopUID).ImageStatus);

            string accepted = WriteFile("1.2.826.0.9.1.1.dcm");
            BusinessLogic.AcceptRawImage(image, () => accepted);
            BELROREL_LOCAL_IMAGE stored = m_Views.GetLocalImage(image.PrimarySopUID);
            Assert.Equal("ACCEPT", stored.ImageStatus);
            // Accepting also sets Reserve4 to NORMAL and points ImageFileName at the written file.
            Assert.Equal("NORMAL", stored.Reserve4);
            Assert.Equal(accepted, stored.ImageFileName);

            BusinessLogic.RejectRawImage(image, "Motion", reason => Path.Combine(TestEnvironment.Folder, "missing.rej"));
            // Rejecting follows the same rule: with no .rej file present, the earlier ACCEPT
            // stays.
            Assert.Equal("ACCEPT", m_Views.GetLocalImage(image.PrimarySopUID).ImageStatus);

            string rejected = WriteFile("1.2.826.0.9.1.1.rej");
            BusinessLogic.RejectRawImage(image, "Motion", reason => rejected);
            stored = m_Views.GetLocalImage(image.PrimarySopUID);
            Assert.Equal("REJECT", stored.ImageStatus);
            // The reason passed to RejectRawImage is stored as the record's Comments.
            Assert.Equal("Motion", stored.Comments);
            Assert.Equal(rejected, stored.ImageFileName);
        }

        [Fact]
        public void ReprocessingSavesTheNewImageUnderANewUidAndRejectsTheOriginal()
        {
            BELROREL_LOCAL_IMAGE original = StoreImage("1.2.826.0.9.1.2");
            string newFile = WriteFile("new.dcm");
            string givenUid = null;

            // The callback receives the UID chosen for the new image and returns the series image
            // to save under it; strReserve5 carries the path that becomes the new record's
            // ImageFileName.
            BELROREL_LOCAL_IMAGE created = BusinessLogic.ImageReprocessRejectOriginal(original, uid =>
            {
                givenUid = uid;
                return new BELROREL_SERIES_IMAGE { strSeriesInstanceUID = Series, strPrimarySopUID = uid, strSecondarySopUID = uid + ".1", strReserve5 = newFile };
            });

            Assert.False(string.IsNullOrEmpty(givenUid));
            Assert.NotEqual(original.PrimarySopUID, givenUid);
            BELROREL_LOCAL_IMAGE stored = m_Views.GetLocalImage(givenUid);
            Assert.Equal("ACCEPT", stored.ImageStatus);
            Assert.Equal(newFile, stored.ImageFileName);
            Assert.Equal(created.PrimarySopUID, stored.PrimarySopUID);
            stored = m_Views.GetLocalImage(original.PrimarySopUID);
            Assert.Equal("REJECT", stored.ImageStatus);
            // The original is rejected with the fixed comment Change View, so the series now holds
            // two records: the new accepted one and the rejected original.
            Assert.Equal("Change View", stored.Comments);
            Assert.Equal(2, m_Views.GetImages(Series).Count);
        }

        [Fact]
        public void TheExamCopiesAViewAfterTheLastSeriesAndRejectsAndRecoversItsImageFile()
        {
            ExamAgent agent = new ExamAgent();
            BELROREL_WORK work = new BELROREL_WORK { PatientID = "P7", PatientName = "Doe^Jane", AdmittingTime = DateTime.Now };
            WorklistProxy works = (WorklistProxy)MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME);
            // The study is stored with two views, which are numbered as series 1 and 2, as the
            // assert below shows.
            Assert.True(works.AddWork(work, new List<BELROREL_VIEW> { new BELROREL_VIEW { ViewID = "Chest PA" }, new BELROREL_VIEW { ViewID = "Chest LAT" } }));
            BELROREL_VIEW source = m_Views.GetViews(work.StudyID).First(v => v.ViewID == "Chest PA");

            BELROREL_VIEW copy = null;
            BELROREL_LOCAL_IMAGE image = null;
            // CopyView fills copy and image through their ref parameters; the second argument is
            // false here.
            agent.CopyView(source, false, ref copy, ref image);

            // The copy takes series number 3, one after the study's highest number 2, and gets
            // Stand in Reserve1.
            Assert.Equal(3, copy.SeriesNumber);
            Assert.Equal("Stand", copy.Reserve1);
            Assert.Equal(new[] { 1, 2, 3 }, m_Views.GetViews(work.StudyID).Select(v => v.SeriesNumber).ToArray());
            Assert.Same(image, Assert.Single(copy.LocalImageList));
            // The secondary UID is the primary UID plus .1, and the image number follows the
            // series number, 3.
            Assert.Equal(image.PrimarySopUID + ".1", image.SecondarySopUID);
            Assert.Equal(3, m_Views.GetLocalImage(image.PrimarySopUID).ImageNumber);

            // The file's own name is kept: only the .dcm and .rej extensions are swapped.
            string file = WriteFile("1.2.826.0.9.2.1.dcm");
            image.ImageFileName = file;
            // RejectImage renames the file on disk, and it updates both the image object passed in
            // and its stored record.
            agent.RejectImage(copy, image);
            string rejected = Path.Combine(TestEnvironment.Folder, "1.2.826.0.9.2.1.rej");
            Assert.Equal(rejected, image.ImageFileName);
            Assert.True(File.Exists(rejected));
            Assert.Equal("REJECT", m_Views.GetLocalImage(image.PrimarySopUID).ImageStatus);

            // Recovering reverses the rename and sets the record back to ACCEPT.
            agent.RecoverRejectImage(image);
            Assert.Equal(file, image.ImageFileName);
            Assert.True(File.Exists(file));
            Assert.Equal("ACCEPT", m_Views.GetLocalImage(image.PrimarySopUID).ImageStatus);
            // Recovering archives the file again in the local PPACS.
            string archived = Path.Combine(BELROREL.PPACS.GlobalData.ImagePath, "1.2.826.0.9.2.1.dcm");
            Assert.True(File.Exists(archived));
            // The archived copy lies in the PPACS image path, outside the folder that
            // TestEnvironment.Reset replaces, so it is deleted here.
            File.Delete(archived);
        }
    }
}
