/*
 * Coordinates the exam screen's work items: it holds the current study and view, raises events
 * when either changes, and drives the DICOM, worklist, view and hardware proxies for each exam
 * step. Selecting a view goes through HandleCurrentViewChange, which loads technique from
 * configuration and prepares the hardware. Building viewers goes through GetImageViewers and
 * AddProtocolToWork, which store views and call AddLocalImage to give each view an image record
 * before a caller-supplied factory makes the viewer. AssembleProcessParameter then copies the
 * current technique into the view and the processing parameter and marks the view EXPOSED. Other
 * members rename image files for reject and recover, copy views, send images and run stitch
 * studies, with a work's Reserve1 text deciding its study type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.DataModel;
using Belrorel.Library.MVC;
using Belrorel.Library.MiniControl;
using System.Windows.Forms;
using Belrorel.Library.DataModel.XmlEntity;
using System.IO;
using Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.CommonLib;
using Belrorel.Library.MVC.UI;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using Belrorel.Library.DataModel.XmlEntity.Protocol;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Besides its events, the instance state is the four proxy handles and the current work and
    /// view; everything else is read from WorkFlow, HardwareAgent and ConfigManager at call time.
    /// </summary>
    public class ExamAgent
    {
        #region Definition
        /// <summary>
        /// Source tag passed with every log message written by this class.
        /// </summary>
        private const string strLogSource = "ExamAgent";

        /// <summary>
        /// Proxy handles resolved from the facade by name in the constructor; each is cast with as,
        /// so a registered proxy of another type would be held as null.
        /// </summary>
        private readonly DicomProxy m_DicomProxy;
        private readonly WorklistProxy m_WorklistProxy;
        private readonly ViewProxy m_ViewProxy;
        private readonly HardwareProxy m_HwProxy;
        
        /// <summary>
        /// Built by the static initializer, so the constructor's proxy lookups run when the class
        /// is first touched; because the fields are readonly, proxies registered later are never
        /// picked up by this instance.
        /// </summary>
        private readonly static ExamAgent _instance = new ExamAgent();
        #endregion

        #region Singleton
        /// <summary>
        /// Shared instance; several members here read Instance.CurrentWork rather than a work
        /// passed to them.
        /// </summary>
        public static ExamAgent Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Public, so further instances can be built; each does its own proxy lookups and keeps its
        /// own current work, current view and event subscribers.
        /// </summary>
        public ExamAgent()
        {
            m_DicomProxy = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
            m_WorklistProxy = MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;
            m_ViewProxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
            m_HwProxy = MyFacade.getInstance().RetrieveProxy(HardwareProxy.NAME) as HardwareProxy;
        }
        #endregion

        #region CurrentWork
        /// <summary>
        /// Written only by the CurrentWork setter, so the body-size sync and the change event
        /// always run together.
        /// </summary>
        private BELROREL_WORK _currentWork;
        /// <summary>
        /// 當前工作對像
        /// </summary>
        public BELROREL_WORK CurrentWork
        {
            get { return _currentWork; }
            // Runs only when a different reference is assigned; assigning the same object again
            // neither syncs body size nor raises CurrentWorkChanged.
            set
            {
                if (_currentWork != value)
                {
                    // Same patient with a body size already chosen: the chosen size wins and is
                    // written into the new work. Example: switching from study A to study B of one
                    // PatientID while strBodySize is "L" leaves B.PatientSize as "L".
                    if (value != null && _currentWork != null && _currentWork.PatientID == value.PatientID
                        && !string.IsNullOrEmpty(WorkFlow.Instance.CurrentTechnical.strBodySize))
                    {
                        _currentWork = value;
                        _currentWork.PatientSize = WorkFlow.Instance.CurrentTechnical.strBodySize;
                    }
                    else
                    {
                        // Otherwise the work's own PatientSize drives the technical body size, and
                        // setting the work to null clears that size to empty.
                        _currentWork = value;
                        WorkFlow.Instance.CurrentTechnical.strBodySize = _currentWork == null
                            ? string.Empty
                            : _currentWork.PatientSize;
                    }

                    // Subscribers receive the work after its PatientSize has been adjusted by the
                    // branch above.
                    OnCurrentWorkChanged(_currentWork);
                }
            }
        }

        /// <summary>
        /// 當前工作発生変更時通知相關的ui component, 它們將當前工作存下來.
        /// </summary>
        public event Action<BELROREL_WORK> CurrentWorkChanged;

        /// <summary>
        /// Raises the event synchronously on the caller's thread; with no subscribers it does
        /// nothing.
        /// </summary>
        private void OnCurrentWorkChanged(BELROREL_WORK work)
        {
            if (CurrentWorkChanged != null)
            {
                CurrentWorkChanged(work);
            }
        }
        #endregion CurrentWork

        #region CurrentView
        /// <summary>
        /// Unlike CurrentWork, setting a view changes no other state before CurrentViewChanged is
        /// raised.
        /// </summary>
        private BELROREL_VIEW _currentView;
        /// <summary>
        /// 當前影像對像
        /// </summary>
        public BELROREL_VIEW CurrentView
        {
            get { return _currentView; }
            set
            {
                if (_currentView != value)
                {
                    _currentView = value;
                    OnCurrentViewChanged(_currentView);
                }
            }
        }

        /// <summary>
        /// 當前影像発生変更時通知相關的ui component, 它們將當前影像存下來.
        /// </summary>
        public event Action<BELROREL_VIEW> CurrentViewChanged;

        private void OnCurrentViewChanged(BELROREL_VIEW view)
        {
            if (CurrentViewChanged != null)
            {
                CurrentViewChanged(view);
            }
        }
        #endregion

        #region SelectCompletedViewForwardExam

        /// <summary>
        /// 從RSI選取完成影像,轉入Exam主畫面事件
        /// </summary>
        public event Action<BELROREL_WORK, BELROREL_VIEW> CompletedViewSelected;

        /// <summary>
        /// Raised only from the non-exposable branch of HandleCurrentViewChange, after CurrentView
        /// has already been set to the same view.
        /// </summary>
        private void OnCompletedViewSelected(BELROREL_WORK work, BELROREL_VIEW view)
        {
            if (CompletedViewSelected != null)
            {
                CompletedViewSelected(work, view);
            }
        }
        #endregion

        #region Exam_CurrentWorkChanged && HardwareAgent_Queue change for work

        /// <summary>
        /// 通知HardwareAgent prepare for work, 委交Hardware模組设置相關的參數。然後通知
        /// 其他模組view已变動
        /// HardwareAgent:
        ///   1.获取technical parameter
        ///   2.判断动态参数应用到硬件
        /// </summary>
        /// <param name="work"></param>
        /// <param name="view"></param>
        /// <param name="canExpose"></param>
        /// <param name="unexposedViewCount">unexposed in work queue(unexposed + exposed = total)</param>
        /// <param name="totalViewCount"></param>
        /// <param name="viewIndex">corresponding to ROI</param>
        public virtual void HandleCurrentViewChange(BELROREL_WORK work, BELROREL_VIEW view, bool canExpose, int unexposedViewCount, int totalViewCount, int viewIndex)
        {
            // Reads CurrentWork.StudyID, so CurrentWork must already be set. The work is replaced
            // only when the study differs, so a new object for the same study neither resets body
            // size nor re-raises CurrentWorkChanged.
            if (CurrentWork.StudyID != work.StudyID)
            {
                CurrentWork = work;
            }

            // Set even when the view cannot be exposed, so listeners hear about completed views as
            // well.
            CurrentView = view;

            // Completed view: exposure is turned off and CompletedViewSelected raised, and the
            // method returns before any technique is loaded, grid set or exam room synced.
            if (!canExpose)
            {
                HardwareAgent.Instance.DisableExpose();
                OnCompletedViewSelected(work, view);
                return;
            }

            // The organ is selected from the viewer index before the technique lookup, so it is
            // sent even if that lookup then throws.
            HardwareAgent.SelectOrganID(viewIndex);

            int workstation_value;
            TechnicalTech par;
            try
            {
                Loggers.LogForHardwareAgent.info(string.Format(@"Workstation: {0}, ViewId: {1}, PatientSize: {2}", view.Reserve1, view.ViewID, HardwareAgent.Instance.CurrentPatientSize), strLogSource);
                // Reserve1 of the view names the workstation and is parsed ignoring case, unlike
                // GetWorkStationValue. The technique is found by workstation, then ViewID, then
                // the hardware agent's current patient size; a bad name or any missing key lands
                // in the catch.
                workstation_value = (int)Enum.Parse(typeof(BELROREL_WORKSTATION), view.Reserve1, true);
                par = ConfigManager.GetTechnicalParameterByWorkstation(view.Reserve1)[view.ViewID][HardwareAgent.Instance.CurrentPatientSize];
            }
            catch (Exception e)
            {
                // Rethrown with the ViewID and the original as inner exception, so EnableExpose
                // and SyncExamRoom are not reached.
                throw new Exception(string.Format(@"Could not retrieve technical paramters of ViewId({0}) from configuration.", view.ViewID), e);
            }

            // In dual-energy studies the technique of both shots goes out as the dual-energy
            // command; the device reports it back in DualEnergy_ParameterList.
            if (!IsDualEnergyStudy(CurrentWork))
            {
                // The looked-up technique is used only on this path; the dual-energy branch
                // ignores par and takes its settings from the current work instead.
                HardwareAgent.SetAPR(workstation_value, par);
                HardwareAgent.Instance.ResetTooLowStatus(workstation_value);//not too low before exposing
            }
            else
            {
                HardwareAgent.Instance.SetDualEnergyInfoFromWork(workstation_value, CurrentWork);
            }

            // Grid and exposure enabling follow either technique branch, and the exam room sync
            // comes last with the caller's view counts.
            HardwareAgent.SETGRID(null);
            HardwareAgent.Instance.EnableExpose();

            BusinessLogic.SyncExamRoom(work, view, unexposedViewCount, totalViewCount);
        }

        /// <summary>
        /// Overload without exposure handling: it updates work and view, selects the organ and
        /// grid, and syncs the exam room, leaving technique and the exposure enable state
        /// untouched. CurrentWork must already be set here too.
        /// </summary>
        public virtual void HandleCurrentViewChange(BELROREL_WORK work, BELROREL_VIEW view, int unexposedViewCount, int totalViewCount, int viewIndex)
        {
            if (CurrentWork.StudyID != work.StudyID)
            {
                CurrentWork = work;
            }

            CurrentView = view;

            HardwareAgent.SelectOrganID(viewIndex);
            HardwareAgent.SETGRID(null);

            BusinessLogic.SyncExamRoom(work, view, unexposedViewCount, totalViewCount);
        } 
        #endregion

        #region AddLocalImage

        /// <summary>
        /// AddLocalImage
        /// </summary>
        public BELROREL_LOCAL_IMAGE AddLocalImage(BELROREL_VIEW view)
        {
            // DCM_CreateUId fills the string through ref; that UID becomes the primary SOP UID,
            // and with ".1" appended the secondary one, so a UID "X" gives "X" and "X.1".
            // ImageNumber copies the view's SeriesNumber cast to short.
            string imageUID = "";
            m_DicomProxy.DCM_CreateUId(ref imageUID);
            BELROREL_LOCAL_IMAGE localImage = new BELROREL_LOCAL_IMAGE()
            {
                SeriesInstanceUID = view.SeriesInstanceUID,
                PrimarySopUID = imageUID,
                SecondarySopUID = imageUID + ".1",
                CreatedDatetime = DateTime.Now,
                ImageNumber = (short)view.SeriesNumber
            };
            Loggers.LogForWorkFlow.info(string.Format(@"AddLocalImage -> DB: PrimarySopUID({0})", localImage.PrimarySopUID), strLogSource);
            // Stored before it is attached to the view, so a failing insert leaves the in-memory
            // view unchanged.
            m_ViewProxy.AddLocalImage(localImage);

            // The list is created on demand and the image appended, so calling this twice for one
            // view gives it two images.
            if (view.LocalImageList == null)
            {
                view.LocalImageList = new List<BELROREL_LOCAL_IMAGE>();
            }
            view.LocalImageList.Add(localImage);
            return localImage;
        } 
        #endregion
       
        #region GetTechnicalParameter
        /// <summary>
        /// GetTechnicalParameter
        /// </summary>
        public TechnicalTech GetTechnicalParameter(BELROREL_VIEW view)
        {
            // Body size comes from WorkFlow's current technical, not the hardware agent's patient
            // size used in HandleCurrentViewChange, so the two lookups can pick different entries.
            try
            {
                Loggers.LogForWorkFlow.info(string.Format(@"Get technical parameter: ViewId({0}), BodySize({1})", view.ViewID, WorkFlow.Instance.CurrentTechnical.strBodySize), strLogSource);
                // Indexed by the view's config, then ViewID again, then body size; a missing key
                // or a null step throws and is caught below.
                return ConfigManager.GetTechnicalParameterByView(view.ViewID)[view.ViewID][WorkFlow.Instance.CurrentTechnical.strBodySize];
            }
            catch (Exception ex)
            {
                // Failures are logged and turned into null, so callers have to check the result.
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return null;
            }
        } 
        #endregion

        #region Edit View related methods

        /// <summary>
        /// Applies a protocol choice to the active viewer's view: ViewID, description and config
        /// object come from the first view of each group, then the view is saved and, when an image
        /// processing controller exists, its image is reprocessed under the new view. Returns false
        /// when no groups come back or anything throws; changes made before a throw remain.
        /// </summary>
        public bool EditViewInfo(List<BELROREL_PROTOCOL_INFO> protocolList, ImageViewerExam activeImageViewer)
        {
            try
            {
                List<BELROREL_PROTOCOL_GROUP> protocolGroupList = ProtocolOperation.GetProtocolGroupList(protocolList);
                if (protocolGroupList == null)
                {
                    return false;
                }

                // Each group overwrites the same view, so with several groups the first view of
                // the last group is what remains.
                foreach (BELROREL_PROTOCOL_GROUP item in protocolGroupList)
                {
                    BELROREL_VIEW editView = activeImageViewer.GetView();
                    // Each group must hold at least one view entry.
                    editView.ViewDescription = item.ViewInfoList[0].ViewDescription;
                    editView.ViewID = item.ViewInfoList[0].ViewID;
                    editView.ViewsObject = ConfigManager.View.GetViewsByViewID(editView.ViewID);
                    // Title change plus Invalidate, Update and Refresh make the viewer repaint its
                    // header at once instead of on a later paint.
                    activeImageViewer.TitleTop = item.ViewInfoList[0].ViewID;
                    activeImageViewer.Invalidate();
                    activeImageViewer.Update();
                    activeImageViewer.Refresh();

                    Loggers.LogForWorkFlow.info(string.Format(@"UpdateEditView -> DB: {0}", editView.SeriesInstanceUID), strLogSource);
                    m_ViewProxy.UpdateView(editView);

                    // ImgProcCtrl is static on WorkFlow; without it only the database record
                    // changes and the image keeps its earlier processing.
                    if (WorkFlow.ImgProcCtrl != null)
                    {
                        Loggers.LogForWorkFlow.info(string.Format(@"UpdateEditView -> DICOM: {0}", editView.SeriesInstanceUID), strLogSource);
                        BELROREL_LOCAL_IMAGE localImage = activeImageViewer.GetLocalImage();
                        // The directory is only logged; the image itself is opened by its full
                        // file name.
                        string dirPath = Path.GetDirectoryName(localImage.ImageFileName) + Path.DirectorySeparatorChar;

                        Loggers.LogForWorkFlow.info(string.Format(@"EditView-SetFilePath -> Image: {0}", dirPath), strLogSource);

                        Loggers.LogForWorkFlow.info(string.Format(@"EditView-Image file: {0}", localImage.ImageFileName), strLogSource);
                        // Order matters: open the file, stamp the new view identity, run
                        // processing, then clear the processing parameters.
                        WorkFlow.ImgProcCtrl.OpenDicomFile(localImage.ImageFileName);
                        WorkFlow.ImgProcCtrl.ReSetViewID(editView.ViewID, editView.ViewDescription);

                        WorkFlow.ImgProcCtrl.UpDateImageProcess();
                        WorkFlow.ImgProcCtrl.ClearProcessParm();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return false;
            }
        }

        #endregion

        #region GetImageViewers

        /// <summary>
        /// Turns a protocol selection into viewers for curWork. In one-procedure-one-study mode a
        /// group carrying a procedure is added to curWork only while curWork has no stored views;
        /// otherwise it becomes a new work that is stored, appended to worklist and given its own
        /// viewers. Other groups go to AddProtocolToWork on curWork. Returns null when no groups
        /// are built.
        /// </summary>
        public List<ImageViewerExam> GetImageViewers(List<BELROREL_PROTOCOL_INFO> protocolList, BELROREL_WORK curWork, List<BELROREL_WORK> worklist,
            Func<BELROREL_WORK, BELROREL_VIEW, BELROREL_LOCAL_IMAGE, ImageViewerExam> getNormalImageViewer)
        {
            List<BELROREL_PROTOCOL_GROUP> protocolGroupList = ProtocolOperation.GetProtocolGroupList(protocolList);
            if (protocolGroupList == null)
            {
                return null;
            }

            List<ImageViewerExam> normalImgViewerList = new List<ImageViewerExam>();
            foreach (BELROREL_PROTOCOL_GROUP protocolGroup in protocolGroupList)
            {
                if (ProtocolOperation.IsOneProcedureOneStudy)
                {
                    if (protocolGroup.ProcedureInfo == null)
                    {
                        AddProtocolToWork(curWork, protocolGroup, getNormalImageViewer, ref normalImgViewerList);
                    }
                    else
                    {
                        Loggers.LogForWorkFlow.info(string.Format(@"GetViewCount -> DB: StudyID({0})", curWork.StudyID), strLogSource);
                        // The count is queried per group, so what a later group sees depends on
                        // what earlier groups have stored.
                        if (m_ViewProxy.GetViewCount(curWork.StudyID) == 0)
                        {
                            AddProtocolToWork(curWork, protocolGroup, getNormalImageViewer, ref normalImgViewerList);
                        }
                        else
                        {
                            string studyUID = "";
                            m_DicomProxy.DCM_CreateUId(ref studyUID);
                            // The split work is cloned from curWork, keeping its patient data,
                            // while identity, timing, procedure, status, lock and MPPS fields are
                            // replaced and StudyID is left empty.
                            BELROREL_WORK splitWork = curWork.Clone();
                            splitWork.StudyID = string.Empty;
                            splitWork.StudyInstanceUID = studyUID;
                            splitWork.AccessionNum = m_WorklistProxy.CreateAccessionNum();
                            splitWork.AdmittingTime = DateTime.Now;
                            splitWork.StudyStartDatetime = DateTime.Now;
                            splitWork.PerformedProtocolCodeMeaning = protocolGroup.ProcedureInfo.strName;
                            splitWork.PerformedProtocolCodeValue = protocolGroup.ProcedureInfo.strProcedureCode;
                            splitWork.StudyDescription = protocolGroup.ProcedureInfo.strDescription;
                            splitWork.Reserve1 = protocolGroup.ProcedureInfo.strProcedureType;
                            splitWork.StudyStatus = "IN PROGRESS";
                            splitWork.StudyLock = "UNLOCKED";
                            splitWork.MppsInstanceUID = string.Empty;
                            splitWork.MppsStatus = string.Empty;

                            // MPPS starts only when the dongle check passes; otherwise the failure
                            // is logged and the split carries on without it.
                            if (CustomDogCheck.Instance.VerifyMPPS(false))
                            {
                                m_DicomProxy.MPPSStudy(splitWork, null); //Start MPPS
                            }
                            else
                            {
                                Loggers.LogForWorkFlow.error("MPPSStudy: Dog is invalid", strLogSource);
                            }
                            // The reference is fetched by curWork's StudyID and handed to AddWork
                            // with that ID blanked; when none exists AddWork receives null.
                            BELROREL_WORKREF workRef = m_WorklistProxy.GetWorkRef(curWork.StudyID);
                            if (workRef != null)
                            {
                                workRef.StudyID = string.Empty;
                            }
                            // Stub views built from the group's config entries; after a successful
                            // AddWork they are replaced by the stored views.
                            List<BELROREL_VIEW> viewlist = protocolGroup.ViewInfoList.Select(v => new BELROREL_VIEW()
                                {
                                    ViewID = v.ViewID,
                                    ViewDescription = v.ViewDescription,
                                    BodyPart = v.BodyPartExamined,
                                    Reserve1 = v.WorkStation
                                }).ToList();

                            Loggers.LogForWorkFlow.info(string.Format(@"AddWork -> DB: StudInstanceUID({0}), ProcedureCode({1}), ProcedureName({2})", splitWork.StudyInstanceUID, splitWork.PerformedProtocolCodeValue, splitWork.PerformedProtocolCodeMeaning), strLogSource);
                            // When AddWork fails, nothing is added to worklist or the viewer list,
                            // though the MPPS call above has already run.
                            if (m_WorklistProxy.AddWork(splitWork, workRef, viewlist))
                            {
                                worklist.Add(splitWork);

                                Loggers.LogForWorkFlow.info(string.Format(@"LoadViewByWork -> DB: StudyInstanceUID({0})", splitWork.StudyInstanceUID), strLogSource);
                                // Reloaded from the view store so the viewers work on the stored
                                // records of the split work.
                                viewlist = m_ViewProxy.LoadViewByWork(splitWork);
                                Loggers.LogForWorkFlow.info(string.Format(@"View count: {0}", viewlist.Count), strLogSource);

                                foreach (BELROREL_VIEW viewItem in viewlist)
                                {
                                    Loggers.LogForWorkFlow.info(string.Format(@"ViewId: {0}", viewItem.ViewID), strLogSource);
                                    BELROREL_LOCAL_IMAGE localImage = AddLocalImage(viewItem);
                                    if (localImage != null)
                                    {
                                        // Each stored view gets a fresh local image before the
                                        // factory is called; a null viewer from the factory is
                                        // simply skipped.
                                        ImageViewerExam normalImgViewItem = getNormalImageViewer(splitWork, viewItem, localImage);
                                        if (normalImgViewItem != null)
                                        {
                                            normalImgViewerList.Add(normalImgViewItem);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    AddProtocolToWork(curWork, protocolGroup, getNormalImageViewer, ref normalImgViewerList);
                }
            }
            return normalImgViewerList;
        }

        /// <summary>
        /// Rebuilds viewers for works that already exist. Views are loaded per work and ordered; a
        /// view with no local image gets one created and a normal viewer, while existing images are
        /// matched to viewers by their status.
        /// </summary>
        public List<ImageViewerExam> GetImageViewers(List<BELROREL_WORK> worklist, Func<BELROREL_WORK, BELROREL_VIEW, BELROREL_LOCAL_IMAGE, ImageViewerExam> getNormalImageViewer,
            Func<BELROREL_WORK, BELROREL_VIEW, BELROREL_LOCAL_IMAGE, ImageViewerExam> getFreezeImageViewer)
        {
            List<ImageViewerExam> listImgViewer = new List<ImageViewerExam>();

            foreach (BELROREL_WORK workItem in worklist)
            {
                Loggers.LogForWorkFlow.info(string.Format(@"LoadViewByWork -> DB: StudyInstanceUID({0})", workItem.StudyInstanceUID), strLogSource);
                List<BELROREL_VIEW> viewList = m_ViewProxy.LoadViewByWork(workItem);
                Loggers.LogForWorkFlow.info(string.Format(@"View count: {0}", viewList.Count), strLogSource);
                // Sorting relies on BELROREL_VIEW's comparison by series number. Z2A stitch
                // procedures then reverse it so the viewers run from the last position to the
                // first.
                viewList.Sort();//order by series number
                if (IsStitchStudy(workItem))
                {
                    // The procedure is looked up by code; a null procedure keeps the sorted order.
                    Procedure procedure = ConfigManager.Procedure[workItem.PerformedProtocolCodeValue];
                    if (procedure != null && Convert.ToInt32(procedure.stitch.Direction) == (int)BELROREL_STITCH_DIRECTION.Z2A)
                    {
                        viewList.Reverse();
                    }
                }

                foreach (BELROREL_VIEW viewItem in viewList)
                {
                    Loggers.LogForWorkFlow.info(string.Format(@"ViewId: {0}", viewItem.ViewID), strLogSource);
                    List<BELROREL_LOCAL_IMAGE> localImageList = viewItem.LocalImageList;
                    // A null or an empty image list both mean the view has no image yet.
                    if (localImageList == null || localImageList.Count == 0)
                    {
                        // AddLocalImage creates the list when needed and adds the image to it.
                        if (viewItem.LocalImageList == null)
                        {
                            viewItem.LocalImageList = new List<BELROREL_LOCAL_IMAGE>();
                        }
                        BELROREL_LOCAL_IMAGE localImageI = AddLocalImage(viewItem);
                        if (localImageI != null)
                        {
                            ImageViewerExam normalImgViewItem = getNormalImageViewer(workItem, viewItem, localImageI);
                            if (normalImgViewItem != null)
                            {
                                listImgViewer.Add(normalImgViewItem);
                            }
                        }
                    }
                    else
                    {
                        foreach (BELROREL_LOCAL_IMAGE localImageII in localImageList)
                        {
                            // Empty status gives a normal viewer, ACCEPT or REJECT a freeze
                            // viewer; the comparison is case-sensitive, so any other status, or
                            // another spelling, gets no viewer at all.
                            if (string.IsNullOrEmpty(localImageII.ImageStatus))
                            {
                                ImageViewerExam normalImgViewItem = getNormalImageViewer(workItem, viewItem, localImageII);
                                if (normalImgViewItem != null)
                                {
                                    listImgViewer.Add(normalImgViewItem);
                                }
                            }
                            else if (localImageII.ImageStatus == "ACCEPT" || localImageII.ImageStatus == "REJECT")
                            {
                                ImageViewerExam normalImgViewItem = getFreezeImageViewer(workItem, viewItem, localImageII);
                                if (normalImgViewItem != null)
                                {
                                    listImgViewer.Add(normalImgViewItem);
                                }
                            }
                        }
                    }
                }
            }

            return listImgViewer;
        }

        /// <summary>
        /// Adds a protocol group's views to an existing work. Procedure fields are filled only
        /// where the work has none, with a single UpdateWork call when anything changed; each view
        /// is then stored, given its config object and a local image, and its viewer appended to
        /// listImgViewer.
        /// </summary>
        private void AddProtocolToWork(BELROREL_WORK work, BELROREL_PROTOCOL_GROUP protocolGroup, Func<BELROREL_WORK, BELROREL_VIEW, BELROREL_LOCAL_IMAGE, ImageViewerExam> getNormalImageViewer,
            ref List<ImageViewerExam> listImgViewer)
        {
            if (protocolGroup.ProcedureInfo != null)
            {
                //若work中未有Procedure信息时，则更新work的Procedure信息
                bool updateWork = false;
                if (string.IsNullOrEmpty(work.PerformedProtocolCodeMeaning))
                {
                    work.PerformedProtocolCodeMeaning = protocolGroup.ProcedureInfo.strName;
                    updateWork = true;
                }
                if (string.IsNullOrEmpty(work.PerformedProtocolCodeValue))
                {
                    work.PerformedProtocolCodeValue = protocolGroup.ProcedureInfo.strProcedureCode;
                    updateWork = true;
                }
                if (string.IsNullOrEmpty(work.StudyDescription))
                {
                    work.StudyDescription = protocolGroup.ProcedureInfo.strDescription;
                    updateWork = true;
                }
                if (string.IsNullOrEmpty(work.Reserve1))
                {
                    work.Reserve1 = protocolGroup.ProcedureInfo.strProcedureType;
                    updateWork = true;
                }
                if (updateWork)
                {
                    Loggers.LogForWorkFlow.info(string.Format(@"UpdateWork -> DB: StudyInstanceUID({0})", work.StudyInstanceUID), strLogSource);
                    m_WorklistProxy.UpdateWork(work);
                }
            }
            // Views are stored one per AddViewsByWork call, so each insert has been made before
            // that view's local image is created.
            foreach (Views viewItemInfo in protocolGroup.ViewInfoList)
            {
                Loggers.LogForWorkFlow.info(string.Format(@"ViewId: {0}", viewItemInfo.ViewID), strLogSource);
                //将config的view转换成ecom的view
                BELROREL_VIEW viewItem = new BELROREL_VIEW()
                {
                    ViewID = viewItemInfo.ViewID,
                    ViewDescription = viewItemInfo.ViewDescription,
                    BodyPart = viewItemInfo.BodyPartExamined,
                    Reserve1 = viewItemInfo.WorkStation
                };
                List<BELROREL_VIEW> viewList = new List<BELROREL_VIEW>() { viewItem };
                Loggers.LogForWorkFlow.info(string.Format(@"AddViewsByWork -> DB: StudyInstanceUID({0})", work.StudyID), strLogSource);
                m_ViewProxy.AddViewsByWork(work, viewList);
                // ViewsObject is set only after AddViewsByWork has been called with the view.
                viewItem.ViewsObject = viewItemInfo;
                BELROREL_LOCAL_IMAGE localImage = AddLocalImage(viewItem);
                if (localImage != null)
                {
                    ImageViewerExam normalImgViewItem = getNormalImageViewer(work, viewItem, localImage);
                    if (normalImgViewItem != null)
                    {
                        listImgViewer.Add(normalImgViewItem);
                    }
                }
            }
            // The reversal acts on the whole list passed in, which in GetImageViewers also holds
            // viewers added for earlier groups; it runs only when the viewer group setting is not
            // yes.
            if (IsStitchStudy(work) && !ConfigManager.WorkFlowConfig["Exam_ImageViewerGroup_Visiable"].Ex_IsYes())
            {//order by series number
                Procedure procedure = ConfigManager.Procedure[work.PerformedProtocolCodeValue];
                if (procedure != null && Convert.ToInt32(procedure.stitch.Direction) == (int)BELROREL_STITCH_DIRECTION.Z2A)
                {
                    listImgViewer.Reverse();
                }
            }
        } 

        #endregion

        /// <summary>
        /// Parses case-sensitively and throws for an unknown or empty name, whereas
        /// HandleCurrentViewChange parses the same enum ignoring case.
        /// </summary>
        public int GetWorkStationValue(string ws)
        {
            return (int)Enum.Parse(typeof(BELROREL_WORKSTATION), ws);
        }

        #region DemoExposure

        /// <summary>
        /// Simulated exposure: acquisition runs from demoimage.raw, and when the mapping names a
        /// per-view file that exists, that file is swapped into the demoimage.raw name for the
        /// length of the acquire.
        /// </summary>
        public void DemoExposure(BELROREL_VIEW view)
        {
            string path = Path.Combine(WorkFlow.Instance.AppStartPath, "DemoImage", "demoimage.raw");
            if (!File.Exists(path))
            {
                // Logged as fatal and the acquire is skipped, even for a view that has its own
                // mapped file.
                Loggers.LogForWorkFlow.fatal(string.Format(@"DemoImage not exist: {0}", path), strLogSource);
                return;
            }
            AppSettingClass demoImageMap = ConfigManager.DROCDemoImageMapping;
            if (demoImageMap != null && view != null)
            {
                string tempDemoImagePath = Path.Combine(WorkFlow.Instance.AppStartPath, "DemoImage", "tempdemoimage.raw");
                // The mapping is keyed by ViewID and gives a name inside the DemoImage folder.
                string demoImagePath = Path.Combine(WorkFlow.Instance.AppStartPath, "DemoImage", demoImageMap[view.ViewID]);
                if (File.Exists(demoImagePath))
                {
                    // The base must be moved aside first because File.Move fails when the target
                    // name already exists; for the same reason tempdemoimage.raw must not already
                    // be present.
                    File.Move(path, tempDemoImagePath);//temporarily rename from demoimage.raw to tempdemoimage.raw
                    File.Move(demoImagePath, path);//rename from demoimage-1.raw to demoimage.raw
                    Loggers.LogForWorkFlow.info(@"BeginAcquireImage -> HW", strLogSource);
                    m_HwProxy.HW_BeginAcquireImage();//using demoimage-1.raw to simulate acquire raw-image
                    File.Move(path, demoImagePath);//rename from demoimage.raw to demoimage-1.raw
                    File.Move(tempDemoImagePath, path);//restore from tempdemoimage.raw to demoimage.raw
                }
                else
                {
                    Loggers.LogForWorkFlow.info(@"BeginAcquireImage -> HW", strLogSource);
                    m_HwProxy.HW_BeginAcquireImage();
                }
            }
            else
            {
                Loggers.LogForWorkFlow.info(@"BeginAcquireImage -> HW", strLogSource);
                m_HwProxy.HW_BeginAcquireImage();
            }
        }

        /// <summary>
        /// Same checks as DemoExposure, but in every branch acquisition starts with demoimage.raw
        /// left in place; the mapped file is only tested for existence.
        /// </summary>
        public void DemoExposureDEL(BELROREL_VIEW view)
        {
            string path = Path.Combine(WorkFlow.Instance.AppStartPath, "DemoImage", "demoimage.raw");
            if (!File.Exists(path))
            {
                Loggers.LogForWorkFlow.fatal(string.Format(@"DemoImage not exist: {0}", path), strLogSource);
                return;
            }
            AppSettingClass demoImageMap = ConfigManager.DROCDemoImageMapping;
            if (demoImageMap != null && view != null)
            {
                string demoImagePath = Path.Combine(WorkFlow.Instance.AppStartPath, "DemoImage", demoImageMap[view.ViewID]);
                if (File.Exists(demoImagePath))
                {
                    Loggers.LogForWorkFlow.info(@"BeginAcquireImage -> HW", strLogSource);
                    m_HwProxy.HW_BeginAcquireImage();
                }
                else
                {
                    Loggers.LogForWorkFlow.info(@"BeginAcquireImage -> HW", strLogSource);
                    m_HwProxy.HW_BeginAcquireImage();
                }
            }
            else
            {
                Loggers.LogForWorkFlow.info(@"BeginAcquireImage -> HW", strLogSource);
                m_HwProxy.HW_BeginAcquireImage();
            }
        }

        #endregion

        /// <summary>
        /// Sends new images to archive nodes. It returns early for stitch studies unless the stitch
        /// auto-send setting is yes, for an empty list, or when the PACS dongle check fails. Any
        /// exception is logged and ends the loop, leaving images sent before it marked as sent.
        /// </summary>
        public void AutoSendImage(IList<BELROREL_LOCAL_IMAGE> localImages)
        {
            try
            {
                // Reads the shared instance's CurrentWork, not a work passed in; a null
                // localImages fails at Count and is caught below.
                if (IsStitchStudy(Instance.CurrentWork) && !ConfigManager.WorkFlowConfig["Exam_StitchStudyAutoSendImage"].Ex_IsYes())
                {
                    return;
                }
                if (localImages.Count == 0)
                {
                    return;
                }
                Loggers.LogForWorkFlow.info("Auto send image...", strLogSource);
                if (!CustomDogCheck.Instance.VerifyPACS(true))
                {
                    Loggers.LogForWorkFlow.fatal("No Dongle or Dongle is invalid", strLogSource);
                    return;
                }

                List<DicomNode> destNodeList = new List<DicomNode>();
                // With output-node sets on, the workflow's chosen nodes are used when present; in
                // every other case the nodes are configured ones whose Default is non-empty and
                // reads as true.
                if (ConfigManager.WorkFlowConfig["Exam_AutoSendImageDependsOnOutputNodeSets"].Ex_IsYes())
                {
                    if (WorkFlow.Instance.DestinationArchiveNodes == null)
                    {
                        destNodeList = ConfigManager.GetDicomNodes();
                        // A null node list stays null and ends at the "no archive node" log.
                        destNodeList = destNodeList == null ? null : destNodeList.Where(dn => !string.IsNullOrEmpty(dn.Default)).Where(dn => dn.Default.Ex_IsTrue()).ToList();
                    }
                    else
                    {
                        destNodeList = WorkFlow.Instance.DestinationArchiveNodes;
                    }
                }
                else
                {
                    destNodeList = ConfigManager.GetDicomNodes();
                    destNodeList = destNodeList == null ? null : destNodeList.Where(dn => !string.IsNullOrEmpty(dn.Default)).Where(dn => dn.Default.Ex_IsTrue()).ToList();
                }

                // With no destination nothing is sent and no send status changes.
                if (destNodeList != null && destNodeList.Count > 0)
                {
                    string filename;
                    foreach (BELROREL_LOCAL_IMAGE tempLocalImage in localImages)
                    {
                        filename = tempLocalImage.ImageFileName;
                        if (string.IsNullOrEmpty(tempLocalImage.SendStatus) && File.Exists(filename))
                        {
                            // One send per file, and the database status is set only after
                            // PACS_Send returns, so an image is marked only once its own send call
                            // has come back.
                            m_DicomProxy.PACS_Send(destNodeList, new List<string> { filename });
                            Loggers.LogForWorkFlow.info(@"UpdateLocalImageSendStatus -> DB: " + tempLocalImage.PrimarySopUID, strLogSource);
                            m_ViewProxy.UpdateLocalImageSendStatus(tempLocalImage.PrimarySopUID);
                        }
                   }
                }
                else
                {
                    Loggers.LogForWorkFlow.info("No archive node selected. Will not send any image", strLogSource);
                }
                Loggers.LogForWorkFlow.info("Auto send image done", strLogSource);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        #region GetOutputParameter
        /// <summary>
        /// Collects output for frozen, non-rejected viewers whose work and local image exist and
        /// whose file is on disk. Works are kept once per StudyID in first-seen order while every
        /// qualifying file is listed; viewers from S1, S2, S1 give WorkList [S1, S2] and three
        /// files.
        /// </summary>
        public BELROREL_OUTPUT_PARAMETER GetOutputParameter(ImageViewerExam[] arrImgViewer)
        {
            BELROREL_OUTPUT_PARAMETER outputParam = new BELROREL_OUTPUT_PARAMETER()
            {
                WorkList = new List<BELROREL_WORK>(),
                ImageFileList = new List<string>()
            };
            foreach (ImageViewerExam imgViewerItem in arrImgViewer)
            {
                if (imgViewerItem.IsFreeze && !imgViewerItem.IsReject)
                {
                    BELROREL_WORK tagWork = imgViewerItem.GetWork();
                    if (tagWork != null)
                    {
                        BELROREL_LOCAL_IMAGE localImg = imgViewerItem.GetLocalImage();
                        if (localImg != null)
                        {
                            string filename = localImg.ImageFileName;
                            if (File.Exists(filename))
                            {
                                // Compared by StudyID rather than reference, so different work
                                // objects of one study count once.
                                if (!outputParam.WorkList.Any(t => tagWork.StudyID.Equals(t.StudyID)))
                                {
                                    outputParam.WorkList.Add(tagWork);
                                }
                                outputParam.ImageFileList.Add(filename);
                            }
                        }
                    }
                }
            }
            return outputParam;
        }
        #endregion

        #region Delete view
        /// <summary>
        /// Removes the view record by series UID and then the local image record by its SOP and
        /// series UIDs; no file on disk is touched.
        /// </summary>
        public void DeleteView(BELROREL_VIEW view, BELROREL_LOCAL_IMAGE localImage)
        {
            Loggers.LogForWorkFlow.info("Delete View...", strLogSource);
            //更新数据库
            Loggers.LogForWorkFlow.info(string.Format(@"DeleteView -> DB: {0}", view.SeriesInstanceUID), strLogSource);
            m_ViewProxy.DeleteView(view.SeriesInstanceUID, true);
            Loggers.LogForWorkFlow.info(string.Format(@"DeleteLocalImage -> DB: {0}", localImage.PrimarySopUID), strLogSource);
            m_ViewProxy.DeleteLocalImage(localImage.PrimarySopUID, localImage.SeriesInstanceUID);
            Loggers.LogForWorkFlow.info("Delete View done", strLogSource);
        } 
        #endregion

        #region Reject view
        /// <summary>
        /// Renames the image to .rej, marks it REJECT, saves it and removes it from PACS by primary
        /// SOP UID; when the file is missing nothing changes.
        /// </summary>
        public void RejectImage(BELROREL_VIEW view, BELROREL_LOCAL_IMAGE localImage)
        {
            Loggers.LogForWorkFlow.info("Reject Image...", strLogSource);

            //修改文件
            string rejFile = localImage.ImageFileName.TrimEnd(".dcm".ToCharArray()) + ".rej";
            // TrimEnd removes any trailing run of '.', 'd', 'c' and 'm' characters before .rej is
            // added: "IMG001.dcm" loses m, c, d and '.', stops at '1', and becomes "IMG001.rej".
            if (File.Exists(localImage.ImageFileName))
            {
                // The file is renamed before the record changes, so a failed move leaves status
                // and file name as they were.
                File.Move(localImage.ImageFileName, rejFile);
                localImage.ImageStatus = "REJECT";
                localImage.ImageFileName = rejFile;
                //更新数据库
                Loggers.LogForWorkFlow.info(string.Format(@"UpdateLocalImage -> DB: {0}", localImage.PrimarySopUID), strLogSource);
                m_ViewProxy.UpdateLocalImage(localImage);
                BELROREL_SERIES_IMAGE image = new BELROREL_SERIES_IMAGE()
                {
                    strPrimarySopUID = localImage.PrimarySopUID
                };
                Loggers.LogForWorkFlow.info(string.Format(@"DeleteImage -> PPACS: {0}", localImage.PrimarySopUID), strLogSource);
                m_DicomProxy.PACS_DeleteImage(image);
            }
            Loggers.LogForWorkFlow.info("Reject Image done", strLogSource);
        }

        /// <summary>
        /// Reverses RejectImage: renames the .rej file back, marks it ACCEPT, saves it and sends it
        /// for archiving through PPACS_Send; a missing file leaves everything unchanged.
        /// </summary>
        public void RecoverRejectImage(BELROREL_LOCAL_IMAGE localImage)
        {
            Loggers.LogForWorkFlow.info("Recover Reject Image...", strLogSource);

            string rejFile = localImage.ImageFileName;
            if (File.Exists(rejFile))
            {
                string accFile = "";
                // Two name forms: "A.emi.rej" has j, e, r and '.' trimmed, stopping at 'i', giving
                // "A.emi"; "IMG001.rej" trims to "IMG001" and gets ".dcm" back.
                if (localImage.ImageFileName.EndsWith(".emi.rej"))
                {
                    accFile = localImage.ImageFileName.TrimEnd(".rej".ToCharArray());
                }
                else
                {
                    accFile = localImage.ImageFileName.TrimEnd(".rej".ToCharArray()) + ".dcm";
                }
                
                File.Move(rejFile, accFile);
                localImage.ImageStatus = "ACCEPT";
                localImage.ImageFileName = accFile;

                Loggers.LogForWorkFlow.info(string.Format(@"UpdateLocalImage -> DB: {0}", localImage.PrimarySopUID), strLogSource);
                m_ViewProxy.UpdateLocalImage(localImage);

                //存档到PPACS
                Loggers.LogForWorkFlow.info(string.Format(@"Archive image file -> PPACS: {0}", accFile), strLogSource);
                m_DicomProxy.PPACS_Send(accFile);
            }

            Loggers.LogForWorkFlow.info("Recover Reject Image done", strLogSource);
        }
        #endregion

        #region Copy view
        /// <summary>
        /// Creates a new unexposed view copied from srcView with a new series UID, stores it and
        /// gives it a local image, returning both through desView and desLocalImage. For a reject
        /// copy with the reverse setting on, the copy and the source swap positions.
        /// </summary>
        public void CopyView(BELROREL_VIEW srcView, bool isSameSeriesNumber, ref BELROREL_VIEW desView, ref BELROREL_LOCAL_IMAGE desLocalImage, bool ISReject = false)
        {
            Loggers.LogForWorkFlow.info("Copy View...", strLogSource);
            string newSeriesInstanceUID = "";
            m_DicomProxy.DCM_CreateUId(ref newSeriesInstanceUID);
            desView = new BELROREL_VIEW()
            {
                StudyID = srcView.StudyID,
                ViewID = srcView.ViewID,
                StudyDescription = srcView.StudyDescription,
                ViewDescription = srcView.ViewDescription,
                SeriesInstanceUID = newSeriesInstanceUID
                ,Reserve1 = srcView.Reserve1
            };

            Loggers.LogForWorkFlow.debug(string.Format(@"GetViews -> DB: StudyID({0})", srcView.StudyID), strLogSource);
            List<BELROREL_VIEW> srcViews = m_ViewProxy.GetViews(srcView.StudyID);
            // Sorted so the last element has the highest series number, using BELROREL_VIEW's own
            // comparison.
            srcViews.Sort();
            if (isSameSeriesNumber)
            {
                desView.Order = desView.SeriesNumber = srcView.SeriesNumber;               
            }
            else
            {
                // Example: stored series 1, 2 and 3 give the copy 4; Order and SeriesNumber are
                // kept equal in both branches.
                desView.Order = desView.SeriesNumber = srcViews[srcViews.Count - 1].SeriesNumber + 1;
            }
            if (ISReject && ConfigManager.WorkFlowConfig["Exam_RejectViewOrderReverse"].Ex_IsYes())
            {
                // Swap: with source order 2 and copy 4, the copy takes 2 and the source 4; the
                // source is saved and each of its local images is renumbered to 4.
                int ReplaceNum = desView.Order ;
                desView.SeriesNumber = desView.Order = srcView.Order;
                srcView.SeriesNumber = srcView.Order = ReplaceNum;
                m_ViewProxy.UpdateView(srcView);              
                
                //位置替換，編輯后影像位置不替換
                BELROREL_LOCAL_IMAGE Image = null;
                // Images are re-read by SOP UID before renumbering, and any not found are skipped.
                foreach (var item in srcView.LocalImageList)
                {
                    Image = m_ViewProxy.GetLocalImage(item.PrimarySopUID);

                    if (Image != null)
                    {
                        Image.ImageNumber = (short)srcView.Order;
                        m_ViewProxy.UpdateLocalImage(Image);
                    }
                }
            }
            desView.PerformedDatetime = DateTime.Now;
            // The copy starts as UNEXPOSE with the current time as performed time and the source's
            // body part.
            desView.ExposeStatus = "UNEXPOSE";
            desView.BodyPart = srcView.BodyPart;
            // Reserve1 ends as the workstation configured for the ViewID, replacing the source's
            // value set just before.
            desView.Reserve1 = srcView.Reserve1;
            desView.Reserve1 = ConfigManager.View.GetViewsByViewID(desView.ViewID).WorkStation;
            Views viewInfo = ConfigManager.View[desView.ViewID];
            desView.ViewsObject = viewInfo;
            Loggers.LogForWorkFlow.info(string.Format(@"AddView -> DB: {0}", desView.SeriesInstanceUID), strLogSource);
            m_ViewProxy.AddView(desView);

            desLocalImage = AddLocalImage(desView);
            // Stitch studies count each copy in the workflow's top series number, judged by
            // CurrentWork rather than srcView's study.
            if (IsStitchStudy(CurrentWork))
            {
                WorkFlow.Instance.OneProcedureTopSeriesNumberForStitch++;
            }
            Loggers.LogForWorkFlow.info("Copy View done", strLogSource);
        }
        #endregion

        #region Other
        /// <summary>
        /// Fills the caller's processing parameter after an exposure: adjusts technique for
        /// hidden-APR or dual-energy cases, stamps the view from the current technique, marks it
        /// EXPOSED and saves it, then gathers work, technique, view config, series image, software,
        /// panel, collimator, ROI and EXI data. processParameter must be non-null; it is written
        /// through the ref, never replaced.
        /// </summary>
        public void AssembleProcessParameter(ref BELROREL_PROCESS_PARAMETER processParameter, BELROREL_WORK work, BELROREL_VIEW view, BELROREL_LOCAL_IMAGE localImage,
            BELROREL_IMAGE_INFO imageInfo)
        {
            processParameter.LocalImage = localImage;
            // The study type is read from the shared CurrentWork, not the work argument.
            if (!Instance.IsDualEnergyStudy(Instance.CurrentWork))
            {
                // With APR hidden the technique numbers become -1001 and the workstation and grid
                // text empty, and the view below stores those values.
                if (Constants.IsHideAPR)
                {
                    WorkflowInstance.CurrentTechnical.nKVP = -1001f;
                    WorkflowInstance.CurrentTechnical.fmS = -1001f;
                    WorkflowInstance.CurrentTechnical.fmA = -1001f;
                    WorkflowInstance.CurrentTechnical.fFMA = -1001f;
                    WorkflowInstance.CurrentTechnical.fDAP = -1001f;
                    WorkflowInstance.CurrentTechnical.nAECDensity = -1001f;
                    WorkflowInstance.CurrentTechnical.strWorkStation = string.Empty;
                    WorkflowInstance.CurrentTechnical.strGrid = string.Empty;
                    WorkflowInstance.CurrentTechnical.nSID = -1001;
                }
            }
            else
            {
                // Dual energy takes the first entry of DualEnergy_ParameterList, so that list must
                // hold at least one entry; AEC density, SID, workstation and grid are left as they
                // were.
                WorkFlow.Instance.CurrentTechnical.nKVP = WorkFlow.Instance.DualEnergy_ParameterList[0].fKV;
                WorkFlow.Instance.CurrentTechnical.fmS = WorkFlow.Instance.DualEnergy_ParameterList[0].fMS;
                WorkFlow.Instance.CurrentTechnical.fmA = WorkFlow.Instance.DualEnergy_ParameterList[0].fMA;
                WorkFlow.Instance.CurrentTechnical.fFMA = WorkFlow.Instance.DualEnergy_ParameterList[0].fPostMAS;
                WorkFlow.Instance.CurrentTechnical.fDAP = WorkFlow.Instance.DualEnergy_ParameterList[0].fDAP;
            }
            
            //update BELROREL_VIEW
            view.PerformedDatetime = DateTime.Now;
            // Integer fields are cast to short, and focal spot and AEC film are stored as text;
            // FocalSpot is parsed back to int for the series image below.
            view.TechMode = (short)WorkflowInstance.CurrentTechnical.nExposureStyle;
            view.KW = (short)WorkflowInstance.CurrentTechnical.nKW;
            view.KVP = WorkflowInstance.CurrentTechnical.nKVP;
            view.AECFilm = WorkflowInstance.CurrentTechnical.nAECFilm.ToString();
            view.AECField = WorkflowInstance.CurrentTechnical.strAECField;
            view.AECDensity = WorkflowInstance.CurrentTechnical.nAECDensity;
            view.MA = WorkflowInstance.CurrentTechnical.fmA;
            view.MS = WorkflowInstance.CurrentTechnical.fmS;
            view.MAS = WorkflowInstance.CurrentTechnical.fFMA;
            view.SID = (short)WorkflowInstance.CurrentTechnical.nSID;
            view.DAP = WorkflowInstance.CurrentTechnical.fDAP;
            view.FocalSpot = WorkflowInstance.CurrentTechnical.nFocalSpot.ToString();
            view.GridType = WorkflowInstance.CurrentTechnical.strGrid;
            view.FilterType = view.ViewsObject.CollimatorFilter;
            // Reserve1 is replaced with the name of the hardware agent's current workstation,
            // which can differ from the one configured for the view.
            view.Reserve1 = ((BELROREL_WORKSTATION)HardwareAgent.Instance.CurrentWorkstation).ToString();
            view.Reserve4 = WorkflowInstance.CurrentTechnical.strCollimatorSize;
            view.ExposeStatus = "EXPOSED";

            //Update to DB
            Loggers.LogForWorkFlow.info(string.Format(@"UpdateView -> DB: {0}", view.SeriesInstanceUID), strLogSource);
            m_ViewProxy.UpdateView(view);

            processParameter.ImageInfo = imageInfo;
            processParameter.Work = work;
            // A missing WorkRef is created on the work itself with the work's StudyID, so later
            // callers see it too.
            if (work.WorkRef == null)
            {
                work.WorkRef = new BELROREL_WORKREF() { StudyID = work.StudyID };
            }
            processParameter.WorkRef = work.WorkRef;

            //From CurrentTechnical
            processParameter.CurrentTechnical = WorkflowInstance.CurrentTechnical.Clone();

            //From View
            processParameter.ProcedureView = new BELROREL_PROCEDURE_VIEW()
            {
                strViewID = view.ViewsObject.ViewID,
                strViewDescription = view.ViewDescription,
                strInstitutionName = ConfigManager.Station["InstitutionName"],
                strStationName = ConfigManager.Station["StationName"],
                strAnatomicRegion = view.ViewsObject.AnatomicRegion,
                strBodyPartExamined = view.ViewsObject.BodyPartExamined,
                strBodyPart = view.ViewsObject.BodyPartExamined,
                strBodyPartDescription = view.ViewsObject.BodyPartExamined,
                strImageHorizontalFlip = view.ViewsObject.ImageHorizontalFlip,
                strImageID = view.ViewsObject.ViewID,
                strImageLaterality = view.ViewsObject.ImageLaterality,
                strImageRotate = view.ViewsObject.ImageRotate,
                strCollimatorSize = view.ViewsObject.CollimatorSize,
                strLabelPosition = view.ViewsObject.LabelPosition,
                strLabelStyle = view.ViewsObject.LabelStyle,
                strPatientOrientationColumn = view.ViewsObject.PatientOrientationColumn,
                strPatientOrientationRow = view.ViewsObject.PatientOrientationRow,
                strProcedureCode = Instance.CurrentWork.PerformedProtocolCodeValue,
                strSOPInstanceUID = "",
                strViewPosition = view.ViewsObject.ViewPosition,
                strStandPos = view.ViewsObject.StandPos

            };

            // Procedure code and StudyID above come from Instance.CurrentWork, not the work
            // argument, and the view fields come from ViewsObject, which must be set.
            Loggers.LogForWorkFlow.debug(string.Format(@"ImageHorizontalFlip({0}), ImageRotate({1}), LabelPosition({2}), LabelStyle({3})",
                 processParameter.ProcedureView.strImageHorizontalFlip, processParameter.ProcedureView.strImageRotate,
                    processParameter.ProcedureView.strLabelPosition, processParameter.ProcedureView.strLabelStyle), strLogSource);

            //From View LocalImage
            processParameter.SeriesImage = new BELROREL_SERIES_IMAGE()
            {
                strStudyID = Instance.CurrentWork.StudyID,
                strSeriesInstanceUID = view.SeriesInstanceUID,
                strViewID = view.ViewID,
                strPrimarySopUID = processParameter.LocalImage.PrimarySopUID,
                strSecondarySopUID = processParameter.LocalImage.SecondarySopUID,
                strImageSendStatus = "",
                strImagePrintStatus = "",
                strImageComments = "",
                dtSeriesStartDateTime = view.PerformedDatetime,
                dtSeriesCompletionDateTime = DateTime.Now,
                dtImageAcqDateTime = DateTime.Now,
                nSeriesNumber = view.SeriesNumber,
                nKVP = view.KVP,
                nFKVP = view.KVP,
                fmA = view.MA,
                fmS = view.MS,
                fFMA = view.MAS,
                nFocalSpot = Convert.ToInt32(view.FocalSpot),
                nExposureStyle = WorkflowInstance.CurrentTechnical.nExposureStyle,
                strReserve2 = view.SeriesNumber.ToString()
            };

            // Software info is taken from ConfigManager as it stands.
            processParameter.SoftwareInfo = ConfigManager.SoftWareInfo;

            // Panel info comes from the hardware agent and must be non-null, since each of its
            // fields is logged next.
            processParameter.PanelInfo = HardwareAgent.Instance.CurrentPanelInfo;
            Loggers.LogForWorkFlow.debug(@"//--------- Detector Inforamtion ---------\\", strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"Column: {0}", processParameter.PanelInfo.nColumn), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"Row: {0}", processParameter.PanelInfo.nRow), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"Bits: {0}", processParameter.PanelInfo.nBits), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"DetectorTemperature: {0}", processParameter.PanelInfo.fDetectorTemperature), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"DetectorElementPhysicalSize: {0}", processParameter.PanelInfo.fDetectorElementPhysicalSize), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"DetectorElementSpacing: {0}", processParameter.PanelInfo.fDetectorElementSpacing), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"DetectorType: {0}", processParameter.PanelInfo.strDetectorType), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"SeriesNum: {0}", processParameter.PanelInfo.strSeriesNum), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"Vendor: {0}", processParameter.PanelInfo.strVendor), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"CurrentExposureWnd: {0}", processParameter.PanelInfo.strCurrentExposureWnd), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"DetectorID: {0}", processParameter.PanelInfo.strDetectorID), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"DetectorBinning: {0}", processParameter.PanelInfo.strDetectorBinning), strLogSource);
            Loggers.LogForWorkFlow.debug(string.Format(@"LastCalibrationDateTime: {0}", processParameter.PanelInfo.dtLastCalibrationDateTime), strLogSource);
            Loggers.LogForWorkFlow.debug(@"\\--------- Detector Information ---------//", strLogSource);
            // A collimator reading from the hardware is used once: it is cloned and then cleared
            // on the agent, so the next call falls back to the configured size unless a new
            // reading arrives.
            if (HardwareAgent.Instance.CurrentCollimatorParam != null)
            {
                processParameter.Collimator = HardwareAgent.Instance.CurrentCollimatorParam.Clone();
                HardwareAgent.Instance.CurrentCollimatorParam = null;
            }
            else
            {
                try
                {
                    Loggers.LogForWorkFlow.info(string.Format(@"Collimator size: {0}", view.ViewsObject.CollimatorSize), strLogSource);
                    // The config size is split on 'X'; each side has trailing 'I' and 'N' trimmed,
                    // '.' swapped for the current decimal separator so float.Parse accepts it, and
                    // inches turned into centimetres. "14INX17IN" gives 35.56 by 43.18; a parse
                    // failure is logged and leaves Collimator as the caller passed it.
                    string[] size = view.ViewsObject.CollimatorSize.Split('X');
                    processParameter.Collimator = new BELROREL_COLLIMATOR()
                    {
                        WIDTH = float.Parse(size[0].TrimEnd("IN".ToCharArray()).Replace(".", WorkFlow.Instance.CurrentDecimalSeparator)) * 2.54f,
                        HEIGHT = float.Parse(size[1].TrimEnd("IN".ToCharArray()).Replace(".", WorkFlow.Instance.CurrentDecimalSeparator)) * 2.54f,
                    };
                }
                catch (Exception ex)
                {
                    Loggers.LogForException.error(ex.ToString(), strLogSource);
                }
            }

            // Missing ROI or EXI data from the hardware becomes an empty object, so these two
            // fields are never null after this method.
            processParameter.ROI = HardwareAgent.Instance.CurrentROIParam ?? new BELROREL_ROI_PARAM();
            processParameter.EXI = HardwareAgent.Instance.CurrentExiParam ?? new BELROREL_EXI_PARAM();
        }
        #endregion

        #region Stitch

        /// <summary>
        /// 设置HI为stitch mode
        /// </summary>
        /// <returns></returns>
        public bool SetStitchMode()
        {
            // Returns the hardware proxy's result unchanged.
            Loggers.LogForHardwareAgent.info(string.Format(@"SetStitchMode(true) -> HW"), strLogSource);
            return m_HwProxy.HW_SetStitchMode(true);
        }

        /// <summary>
        /// 設置Stitch參數
        /// </summary>
        /// <returns></returns>
        public bool SetStitchInfo(BELROREL_WORK work)
        {
            // While the repeat flag is set the stitch setup is skipped and reported as success.
            if (WorkFlow.Instance._RepeatFlag)
            {
                return true;
            }

            // A missing procedure is logged and reported as false before any hardware call.
            Procedure procedure = ConfigManager.Procedure[work.PerformedProtocolCodeValue];
            if (procedure == null)
            {
                Loggers.LogForWorkFlow.error(string.Format(@"Stitch procedure not exist: {0}", work.PerformedProtocolCodeValue), strLogSource);
                return false;
            }
            Loggers.LogForHardwareAgent.info(string.Format(@"SetupStitching -> HW: InitailPosition({0}), Length({1}), Overlap({2}), SID({3}), PID({4}), Direction({5}), Type({6})",
                    procedure.stitch.InitialPosition, procedure.stitch.Length, procedure.stitch.Overlap,
                    procedure.stitch.SID, procedure.stitch.PID, procedure.stitch.Direction, procedure.stitch.Type), strLogSource);
            // Every stitch field is converted to int, so a non-numeric value throws out of this
            // method; true only reports that the setup call was made.
            m_HwProxy.HW_SetupStitching(Convert.ToInt32(procedure.stitch.InitialPosition), Convert.ToInt32(procedure.stitch.Length),
                Convert.ToInt32(procedure.stitch.Overlap), Convert.ToInt32(procedure.stitch.SID),
                Convert.ToInt32(procedure.stitch.PID), Convert.ToInt32(procedure.stitch.Direction), Convert.ToInt32(procedure.stitch.Type));
            return true;
        }

        /// <summary>
        /// Makes a new stitch work from work: a clone with new accession number, times, empty
        /// StudyID, new study UID, Reserve1 STITCH, in-progress and unlocked status, plus one view
        /// per child view of its procedure. The new work is returned whatever AddWork does; any
        /// exception is logged and gives null.
        /// </summary>
        public BELROREL_WORK CopyStitchStudy(BELROREL_WORK work)
        {
            try
            {
                BELROREL_WORK splitWork = work.Clone();
                splitWork.AccessionNum = m_WorklistProxy.CreateAccessionNum();
                splitWork.AdmittingTime = DateTime.Now;
                splitWork.StudyStartDatetime = DateTime.Now;
                splitWork.StudyID = "";
                string studyUid = "";
                m_DicomProxy.DCM_CreateUId(ref studyUid);
                splitWork.StudyInstanceUID = studyUid;
                splitWork.Reserve1 = "STITCH";
                splitWork.StudyStatus = "IN PROGRESS";
                splitWork.StudyLock = "UNLOCKED";

                //copy view from source work
                Procedure procedure = ConfigManager.Procedure[work.PerformedProtocolCodeValue];
                // Each child view's Text is a ViewID looked up in the view configuration, so the
                // views come from config rather than from views stored for work.
                List<BELROREL_VIEW> viewlist = procedure.viewSets.ChildViews.Select(cv => ConfigManager.View[cv.Text]).Select(v => new BELROREL_VIEW()
                {
                    ViewID = v.ViewID,
                    ViewDescription = v.ViewDescription,
                    BodyPart = v.BodyPartExamined,
                    Reserve1 = v.WorkStation
                }).ToList();


                Loggers.LogForWorkFlow.info(string.Format(@"AddWork -> DB: StudInstanceUID({0}), ProcedureCode({1}), ProcedureName({2})", splitWork.StudyInstanceUID, splitWork.PerformedProtocolCodeValue, splitWork.PerformedProtocolCodeMeaning), strLogSource);
                m_WorklistProxy.AddWork(splitWork, viewlist);
                return splitWork;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return null;
            }
        }

        /// <summary>
        /// Hands the active study's frozen, non-rejected images to the stitch step. Licence checks
        /// come first, then the active viewer; the study's views are collected in viewer order,
        /// reversed for Z2A, and the first local image of each is listed.
        /// </summary>
        public void GotoStitch(ImageViewerExam[] arrImgViewer, ImageViewerExam activeImgViewer)
        {
            // && binds tighter than ||, so this throws when neither stitch licence check passes,
            // or when the PACS check fails.
            if (!CustomDogCheck.Instance.VerifyManualSTITCH(false) && !CustomDogCheck.Instance.VerifySTITCH(true) || !CustomDogCheck.Instance.VerifyPACS(true))
            {
                throw new DongleException();
            }       
            if (activeImgViewer == null)
            {
                throw new NoSelectionException();
            }
            //query
            BELROREL_STITCH_PARAMETER syncData = new BELROREL_STITCH_PARAMETER()
            {
                FromState = "Exam",
                ImageFileList = new List<string>()
            };
            BELROREL_WORK paramWork = activeImgViewer.GetWork();
            List<BELROREL_VIEW> arrayView = new List<BELROREL_VIEW>();
            foreach (ImageViewerExam imgViewerItem in arrImgViewer)
            {
                if (imgViewerItem.IsFreeze && !imgViewerItem.IsReject)
                {
                    BELROREL_WORK work = imgViewerItem.GetWork();
                    // Only viewers whose work has the active viewer's StudyID take part.
                    if (work != null && work.StudyID == paramWork.StudyID)
                    {
                        BELROREL_VIEW view = imgViewerItem.GetView();
                        if (view != null)
                        {
                            arrayView.Add(view);
                        }
                    }
                }
            }
            // Direction comes from the active work's procedure; a missing procedure keeps viewer
            // order.
            Procedure procedure = ConfigManager.Procedure[paramWork.PerformedProtocolCodeValue];
            if (procedure != null && Convert.ToInt32(procedure.stitch.Direction) == (int)BELROREL_STITCH_DIRECTION.Z2A)
            {
                arrayView.Reverse();
            }

            foreach (BELROREL_VIEW view in arrayView)
            {
                // Views whose description contains the current year as digits are left out; each
                // kept view must have at least one local image.
                if (view.ViewDescription.ToString().Contains(DateTime.Now.Year.ToString()) == false)
                    syncData.ImageFileList.Add(view.LocalImageList[0].ImageFileName);
            }
            syncData.Work = paramWork;

            // Fewer than two files after filtering throws before any log entry or navigation.
            if (syncData.ImageFileList.Count < 2)
            {
                throw new LessThanTwoImageExceptionToStitch();
            }
            // The system log entry is written before the state change from Exam to Stitch with the
            // collected data.
            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("02060038", "On Exam to Stitch", "On Exam to Stitch", null, null, null));
            MessageExchange.NextStep("Exam", "Stitch", syncData);
        }

        /// <summary>
        /// Reserve1 carries the study type; the comparison trims and ignores case, so " stitch "
        /// counts, and CopyStitchStudy sets exactly STITCH. Any exception is logged and read as
        /// false.
        /// </summary>
        public bool IsStitchStudy(BELROREL_WORK work)
        {
            try
            {
                return work != null && !string.IsNullOrEmpty(work.Reserve1) && work.Reserve1.ToUpperInvariant().Trim() == "STITCH";
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return false;
            }
        }

        /// <summary>
        /// Same test for DUAL ENERGY; it decides whether HandleCurrentViewChange sends APR or
        /// dual-energy info and whether AssembleProcessParameter reads the dual-energy list.
        /// </summary>
        public bool IsDualEnergyStudy(BELROREL_WORK work)
        {
            try
            {
                return work != null && !string.IsNullOrEmpty(work.Reserve1) && work.Reserve1.ToUpperInvariant().Trim() == "DUAL ENERGY";
            }
            catch(Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return false;
            }
        }

        #region CancelStitch
        /// <summary>
        /// Stitching is cancelled before stitch mode is switched off.
        /// </summary>
        public void CancelStitch()
        {
            Loggers.LogForHardwareAgent.debug(@"CancelStitching -> HW", strLogSource);
            m_HwProxy.HW_CancelStitching();
            Loggers.LogForHardwareAgent.debug(@"SetStitchMode(false) -> HW", strLogSource);
            m_HwProxy.HW_SetStitchMode(false);
        }
        #endregion

        #region CompleteStitch
        /// <summary>
        /// Same order as CancelStitch, completing instead of cancelling; both leave stitch mode
        /// off.
        /// </summary>
        public void CompleteStitch()
        {
            Loggers.LogForHardwareAgent.debug(@"CompleteStitching -> HW", strLogSource);
            m_HwProxy.HW_CompleteStitching();
            Loggers.LogForHardwareAgent.debug(@"SetStitchMode(false) -> HW", strLogSource);
            m_HwProxy.HW_SetStitchMode(false);
        } 
        #endregion

        /// <summary>
        /// Flattens views and their local images in load order and returns the first freeze viewer.
        /// The query is lazy, so FirstOrDefault calls getFreezeImageViewer once, for the first
        /// image only, and returns its result even when null; with no images it returns null
        /// without calling it.
        /// </summary>
        public ImageViewerExam LoadStitchStudy(BELROREL_WORK work, Func<BELROREL_WORK, BELROREL_VIEW, BELROREL_LOCAL_IMAGE, ImageViewerExam> getFreezeImageViewer)
        {
            Loggers.LogForWorkFlow.info(string.Format(@"LoadViewByWork -> DB: StudyInstanceUID({0})", work.StudyInstanceUID), strLogSource);
            List<BELROREL_VIEW> viewList = m_ViewProxy.LoadViewByWork(work);
            return viewList.Select(view => new { view, view.LocalImageList }).SelectMany(a => a.LocalImageList, (a, localImage) =>
                    getFreezeImageViewer(work, a.view, localImage)).FirstOrDefault();
        }
        #endregion

        #region CheckStudyType
        /// <summary>
        /// 普通检测
        /// </summary>
        /// <param name="work"></param>
        /// <returns></returns>
        public bool IsNormalStudy(BELROREL_WORK work)
        {
            // An empty Reserve1 also counts as normal, so a work with no type is normal; a null
            // work is not.
            return work != null && (string.IsNullOrEmpty(work.Reserve1) || work.Reserve1.ToUpperInvariant().Trim() == "NORMAL");
        }

        /// <summary>
        /// QC检测
        /// </summary>
        /// <param name="work"></param>
        /// <returns></returns>
        public bool IsQCStudy(BELROREL_WORK work)
        {
            // Requires Reserve1 to read QC after trimming and case folding; empty Reserve1 is
            // never QC.
            return work != null && !string.IsNullOrEmpty(work.Reserve1) && work.Reserve1.ToUpperInvariant().Trim() == "QC";
        }
        #endregion

        /// <summary>
        /// Shorthand for WorkFlow.Instance; both spellings used above reach the same object.
        /// </summary>
        private WorkFlow WorkflowInstance { get { return WorkFlow.Instance; } }
    }
}
