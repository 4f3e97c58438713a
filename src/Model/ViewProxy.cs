/*
 * Serves view (series) and local image records as a PureMVC proxy, handing most calls straight to
 * the DrocDataAccessProvider singleton. AddViewsByWork prepares new views before storing them: it
 * copies the work's study fields, creates a series UID when one is missing, resets the exposure
 * status, and numbers each view after those the study already has. LoadViewByWork attaches each
 * view's local images and configured view object. It also moves a scheduled work, or one with no
 * status, to IN PROGRESS through the WorklistProxy, then sorts the list. The file-name helpers
 * build on the same lookups. Lookups of DicomProxy and WorklistProxy through the facade use an
 * as-cast, and the code skips them when the result is null.
 */
using System.Collections.Generic;
using Belrorel.Library.DataAccessProvider;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;

namespace Belrorel.Library.MVC.Model
{
    public class ViewProxy : PureMVC.Patterns.Proxy
    {
        /// <summary>
        /// Key handed to the base Proxy constructor, in the same way this class retrieves other
        /// proxies through their NAME fields.
        /// </summary>
        public static readonly string NAME = "ViewProxy";

        public ViewProxy()
            : base(NAME)
        {
        }

        public List<Belrorel.Library.DataModel.BELROREL_VIEW> GetViews(string strStudyId)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.GetViews(strStudyId);
        }

        public int GetViewCount(string strStudyId)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.GetViewCount(strStudyId);
        }

        public Belrorel.Library.DataModel.BELROREL_VIEW GetView(string seriesInstanceUid)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.GetView(seriesInstanceUid);
        }

        public bool AddView(Belrorel.Library.DataModel.BELROREL_VIEW view)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.AddView(view);
        }

        public bool UpdateView(Belrorel.Library.DataModel.BELROREL_VIEW view)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.UpdateView(view);
        }

        public bool DeleteView(string seriesInstanceUID)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.DeleteView(seriesInstanceUID);
        }

        /// <summary>
        /// Passes isDelete through unchanged, so the provider alone decides what the flag does.
        /// </summary>
        public bool DeleteView(string seriesInstanceUID, bool isDelete)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.DeleteView(seriesInstanceUID, isDelete);
        }

        public List<Belrorel.Library.DataModel.BELROREL_LOCAL_IMAGE> GetImages(string seriesInstanceUID)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.GetLocalImages(seriesInstanceUID);
        }

        /// <summary>
        /// Get LocalImage by primarySopUID (InstanceUID)
        /// </summary>
        /// <param name="primarySopUID"></param>
        /// <returns></returns>
        public BELROREL_LOCAL_IMAGE GetLocalImage(string primarySopUID)
        {
            return DrocDataAccessProvider.Instance.GetLocalImage(primarySopUID);
        }

        public int GetLocalImageCount(string seriesInstanceUID)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.GetLocalImageCount(seriesInstanceUID);
        }


        public bool AddLocalImage(Belrorel.Library.DataModel.BELROREL_LOCAL_IMAGE image)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.AddLocalImage(image);
        }

        public bool UpdateLocalImage(Belrorel.Library.DataModel.BELROREL_LOCAL_IMAGE image)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.UpdateLocalImage(image);
        }

        public bool UpdateLocalImagePrintId(string jobId, string[] primarySopUiDs)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.UpdateLocalImagePrintId(jobId, primarySopUiDs);
        }

        public bool UpdateLocalImagePrintStatus(string jobId, string printStatus)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.UpdateLocalImagePrintStatus(jobId, printStatus);
        }

        public bool UpdateLocalImageSendStatus(string primarySopUID)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.UpdateLocalImageSendStatus(primarySopUID);
        }

        public bool UpdataLocalImageRejectStatus(string primarySopUID, string seriesInstanceUID)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.UpdataLocalImageRejectStatus(primarySopUID, seriesInstanceUID);
        }

        public bool DeleteLocalImage(string primarySopUID, string seriesInstanceUID)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.DeleteLocalImage(primarySopUID, seriesInstanceUID);
        }

        public bool DeleteLocalImages(string seriesInstanceUID)
        {
            return Belrorel.Library.DataAccessProvider.DrocDataAccessProvider.Instance.DeleteLocalImages(seriesInstanceUID);
        }

        public bool AddViewsByWork(Belrorel.Library.DataModel.BELROREL_WORK work)
        {
            // Passes a null list, which the overload below answers with false at once, so this
            // call adds no views.
            return AddViewsByWork(work, null);
        }

        public bool AddViewsByWork(Belrorel.Library.DataModel.BELROREL_WORK work, List<Belrorel.Library.DataModel.BELROREL_VIEW> listView)
        {
            // A null or empty list yields false before any lookup, and no views are written.
            if (listView == null || listView.Count == 0)
            {
                return false;
            }

            // When DicomProxy is not registered, dicom is null, and views that arrive without a
            // series UID keep an empty one.
            DicomProxy dicom = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;

            int order;
            // Numbering continues after the views already stored for the study. For example, 3
            // existing views and 2 new ones give the new views orders 4 and 5.
            order = this.GetViews(work.StudyID).Count;

            foreach (Belrorel.Library.DataModel.BELROREL_VIEW view in listView)
            {
                view.StudyID = work.StudyID;
                view.StudyDescription = work.StudyDescription;

                if (string.IsNullOrEmpty(view.SeriesInstanceUID))
                {
                    string seiesUid = "";

                    if (dicom != null)
                    {
                        dicom.DCM_CreateUId(ref seiesUid);
                    }

                    view.SeriesInstanceUID = seiesUid;
                }

                // Every incoming view is reset to UNEXPOSE, whatever status it carried.
                view.ExposeStatus = "UNEXPOSE";
                // The pre-increment means the first new view gets count + 1, and SeriesNumber
                // mirrors Order.
                view.Order = ++order;
                view.SeriesNumber = view.Order;
                DrocDataAccessProvider.Instance.AddView(view);
            }

            // True comes back once every view has been passed to AddView. The boolean each AddView
            // returns is not examined.
            return true;
        }

        public List<Belrorel.Library.DataModel.BELROREL_VIEW> LoadViewByWork(Belrorel.Library.DataModel.BELROREL_WORK work)
        {
            // The provider's list may be null. Each non-null entry is then given its local images
            // and the configured view object for its ViewID.
            List<Belrorel.Library.DataModel.BELROREL_VIEW> listView = DrocDataAccessProvider.Instance.GetViews(work.StudyID);

            if (listView != null)
            {
                foreach (Belrorel.Library.DataModel.BELROREL_VIEW view in listView)
                {
                    if (view != null)
                    {
                        view.LocalImageList = DrocDataAccessProvider.Instance.GetLocalImages(view.SeriesInstanceUID);
                        view.ViewsObject = ConfigManager.View.GetViewsByViewID(view.ViewID);
                    }
                }
            }

            // Only SCHEDULED or a null or empty status moves to IN PROGRESS. The work object is
            // changed even when WorklistProxy is missing, but it is persisted only when that proxy
            // is found.
            if (work.StudyStatus == "SCHEDULED" || string.IsNullOrEmpty(work.StudyStatus))
            {
                work.StudyStatus = "IN PROGRESS";

                WorklistProxy worklistProxy = MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;

                if (worklistProxy != null)
                {
                    worklistProxy.UpdateWork(work);
                }
            }

            if (listView != null)
            {
                // Sort() with no comparer relies on the default ordering of BELROREL_VIEW, and
                // runs after the images are attached.
                listView.Sort();
            }

            return listView;
        }

        /// <summary>
        /// Attaches only local images, like LoadViewByWork, but leaves ViewsObject and the work
        /// status untouched.
        /// </summary>
        public List<Belrorel.Library.DataModel.BELROREL_VIEW> LoadViewImageByWork(string studyId)
        {
            List<Belrorel.Library.DataModel.BELROREL_VIEW> listView = DrocDataAccessProvider.Instance.GetViews(studyId);

            if (listView != null)
            {
                foreach (Belrorel.Library.DataModel.BELROREL_VIEW view in listView)
                {
                    view.LocalImageList = DrocDataAccessProvider.Instance.GetLocalImages(view.SeriesInstanceUID);
                }
            }

            if (listView != null)
            {
                listView.Sort();
            }

            return listView;
        }

        public void GetFileNameBySOPInstanceUID(string SOPInstanceUID, out string strFileName)
        {
            // Stays empty when no local image record matches the UID.
            strFileName = string.Empty;

            BELROREL_LOCAL_IMAGE image = DrocDataAccessProvider.Instance.GetLocalImage(SOPInstanceUID);

            if (image != null)
            {
                strFileName = image.ImageFileName;
            }
        }

        /// <summary>
        /// Unlike the overload above, this one falls back to a conventional path when no record
        /// exists.
        /// </summary>
        public void GetFileNameBySOPInstanceUID(string SOPInstanceUID, string Imagepath, out string strFileName)
        {
            strFileName = string.Empty;

            BELROREL_LOCAL_IMAGE image = DrocDataAccessProvider.Instance.GetLocalImage(SOPInstanceUID);

            if (image == null && !string.IsNullOrEmpty(SOPInstanceUID))
            {
                // Builds the file name from the UID. For example, Imagepath "images" and UID "1.2"
                // give "images" combined with "1.2.dcm". An empty UID skips this step and leaves
                // the result empty.
                strFileName = System.IO.Path.Combine(Imagepath, string.Format("{0}.dcm", SOPInstanceUID));
                return;
            }

            if (image != null)
            {
                strFileName = image.ImageFileName;
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when the study has no views.
        /// </summary>
        public void GetFileNameByStudyID(string StudyID, out List<string> obj)
        {
            obj = new List<string>();


            List<BELROREL_VIEW> listView = LoadViewImageByWork(StudyID);

            if (listView == null)
            {
                return;
            }

            foreach (Belrorel.Library.DataModel.BELROREL_VIEW view in listView)
            {
                // Views without images add no entry, so the result can be shorter than the view
                // list.
                if (view.LocalImageList == null || view.LocalImageList.Count == 0)
                {
                    continue;
                }

                // Only the first image of each view is taken, in the order LoadViewImageByWork
                // sorted the views.
                obj.Add(view.LocalImageList[0].ImageFileName);
            }
        }
    }
}
