/*
 * Turns the study list's user actions into workflow steps. Most navigation methods run a dongle
 * check and selection checks, build an exam or output parameter that holds works and image file
 * paths, write a system log entry, and call MessageExchange.NextStep with a from-step and a
 * to-step. The constructor fetches three proxies from MyFacade: WorklistProxy for works and the
 * local database, ViewProxy for views and their local images, and DicomProxy for archive file
 * lookups, retrieval, sending and MPPS calls. The remote flows read the static
 * RetrieveDestination, so it must be assigned after construction and before they run. Delete and
 * image sending hand a parameterless method to CommonMethods.StartLockAsyncThread, so their input
 * travels through instance fields that are set just before the start. The class also builds
 * list-view rows from work properties in header order and sends a sorted patient list to the
 * waiting room.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using Belrorel.Library.DataModel.XmlEntity.Other;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.MVC.Model;
using Belrorel.Library.MVC.UI;
using DROCService.Contract;
using ModuleType = DROCService.Contract.ModuleType;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// WorkAgent
    /// </summary>
    public class WorkAgent
    {
        #region Constant

        /// <summary>
        /// Source name passed to each Loggers call in this class, so its entries can be told apart
        /// from those of other components.
        /// </summary>
        private const string StrLogSource = "DROC.WorkAgent";

        #endregion

        #region Global

        /// <summary>
        /// Main list-view headers, read once in the constructor. CustomBindingHeaderProperties is
        /// derived from this list at that moment, so rows follow the headers as they were then.
        /// </summary>
        public readonly IList<ColumnHeaderInfo> m_ColumnHeaderInfoList;
        /// <summary>
        /// Extra list-view headers, read once in the constructor. CreateListViewItemEx walks them
        /// and produces text only for those named DAP.
        /// </summary>
        public readonly IList<ColumnHeaderInfo> m_ColumnHeaderInfoListEx;

        /// <summary>
        /// Archive node that the remote flows read from directly or retrieve from. It is static, so
        /// one value serves every instance, and each constructor sets it back to null. The remote
        /// methods pass it to IsEqualLocalDicomNode, so it must be assigned before any of them is
        /// called.
        /// </summary>
        public static DicomNode RetrieveDestination { get; set; }

        #endregion
        #region Work Flow

        /// <summary>
        /// Counter that ConvertObjectToString uses to tell the first DateTime of a row from later
        /// ones. CreateListViewItem zeroes it before each row. Because it is static, every instance
        /// shares this one counter.
        /// </summary>
        private static int flag_datetime;
        /// <summary>
        /// Owner form for the delete confirmation box and for the wait dialogs of the lock threads
        /// that DeleteWorks and SendImages start.
        /// </summary>
        private readonly Form MyPage;
        /// <summary>
        /// Filled by name from the facade. The as cast gives null, not an exception, when the
        /// registered object has another type.
        /// </summary>
        private readonly WorklistProxy m_WorkListProxy;
        private readonly ViewProxy m_ViewProxy;
        private readonly DicomProxy m_DicomProxy;

        /// <summary>
        /// Callback that DeleteWorks stores for DoDeleteLocalWorklist, which takes no arguments. It
        /// stays set after the delete and the next DeleteWorks call overwrites it.
        /// </summary>
        private Action<IList<BELROREL_WORK>> UpdateUI = null;

        /// <summary>
        /// Properties of BELROREL_WORK, kept in the order of the list-view headers. Each row's
        /// sub-items are filled from these, so their order must match the column order.
        /// </summary>
        private readonly PropertyInfo[] CustomBindingHeaderProperties;

        public WorkAgent(Form myPage)
        {
            // Clears the shared destination, so the remote flows need it assigned again after any
            // WorkAgent is created.
            RetrieveDestination = null;
            MyPage = myPage;
            m_WorkListProxy =
                MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME)
                as WorklistProxy;
            m_ViewProxy =
                MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME)
                as ViewProxy;
            m_DicomProxy =
                MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME)
                as DicomProxy;
            m_ColumnHeaderInfoList =
                m_WorkListProxy.GetWorkHeadersForListView().ToList();

            PropertyInfo[] workProperties = typeof(BELROREL_WORK).GetProperties();
            // Maps each header name to the work property with the same name, ignoring case, and
            // drops headers that have no such property. Example: headers PatientName, Foo and
            // StudyDate give two properties, PatientName then StudyDate. A row therefore has one
            // cell per matched header, not one per header.
            CustomBindingHeaderProperties =
                m_ColumnHeaderInfoList.Select(h => workProperties
                    .FirstOrDefault(p => p.Name.Equals(
                        h.Name, StringComparison.OrdinalIgnoreCase)))
                    .Where(p => p != null).ToArray();

            m_ColumnHeaderInfoListEx = m_WorkListProxy.GetWorkHeadersExForListView().ToList();
        }

        #region ToExam

        /// <summary>
        /// Opens the exam step from the local list. The dongle check runs first. GetExamParameter
        /// then validates and may widen the selection. The system log and NextStep come only after
        /// both succeed, so any exception means the step is never switched.
        /// </summary>
        public void GotoExam(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks)
        {
            if (!WorkFlow.Instance.bAllowToActualExposeMode)
            {
                throw new DongleException("No Dongle or Dongle is invalid");
            }

            BELROREL_EXAM_PARAMETER parameter = GetExamParameter(
                selectedWorks, allWorks);

            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060015", "On Local to Exam",
                "On Local to Exam", null, null, null));
            MessageExchange.NextStep("Local", "Exam", parameter);
        }

        /// <summary>
        /// Same as GotoExam, but it first sets the current version type to DEL, even when the
        /// dongle check then throws. It also passes true to GetExamParameter, so works not yet in
        /// the local database are added before the step switches from Worklist to Exam.
        /// </summary>
        public void DEL_GotoExam(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks)
        {
            WorkFlow.Instance.CurrentVersionT = VersionType.DEL;
            if (!WorkFlow.Instance.bAllowToActualExposeMode)
            {
                throw new DongleException("No Dongle or Dongle is invalid");
            }
            BELROREL_EXAM_PARAMETER parameter = GetExamParameter(
                selectedWorks, allWorks, true);

            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060023", "On Worklist to Exam",
                "On Worklist to Exam", null, null, null));
            MessageExchange.NextStep("Worklist", "Exam", parameter);
        }

        /// <summary>
        /// Worklist route into the exam step. The dongle check comes first, then the protocol code
        /// copy, then GetExamParameterForWorklist, which validates the works, stores them, updates
        /// the UI and makes the MPPS calls before the step switch.
        /// </summary>
        public void GotoExamForWorklist(IList<BELROREL_WORK> selectedWorks,
            IEnumerable<BELROREL_WORK> allWorks, Action<IList<BELROREL_WORK>> updateUI)
        {
            if (!WorkFlow.Instance.bAllowToActualExposeMode)
            {
                throw new DongleException("No Dongle or Dongle is invalid");
            }

            // Copies the scheduled protocol code into the performed one only when the procedure
            // config knows that code. An empty or unknown code leaves the performed value
            // untouched. This runs before GetExamParameterForWorklist writes to the local
            // database.
            foreach (BELROREL_WORK eWork in selectedWorks)
            {
                if (!string.IsNullOrEmpty(eWork.ScheduledProtocolCodeValue)
                    && ConfigManager.Procedure.GetProcedureByCode(
                            eWork.ScheduledProtocolCodeValue) != null)
                {
                    eWork.PerformedProtocolCodeValue =
                        eWork.ScheduledProtocolCodeValue;
                }
            }
            BELROREL_EXAM_PARAMETER parameter = GetExamParameterForWorklist(
                selectedWorks, allWorks, updateUI);

            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060023", "On Worklist to Exam",
                "On Worklist to Exam", null, null, null));
            MessageExchange.NextStep("Worklist", "Exam", parameter);
        }

        /// <summary>
        /// Same flow as GotoExamForWorklist, except that no protocol code is copied before the
        /// works are stored and sent to the exam step.
        /// </summary>
        public void DEL_GotoExamForWorklist(IList<BELROREL_WORK> selectedWorks,
            IEnumerable<BELROREL_WORK> allWorks, Action<IList<BELROREL_WORK>> updateUI)
        {
            if (!WorkFlow.Instance.bAllowToActualExposeMode)
            {
                throw new DongleException("No Dongle or Dongle is invalid");
            }
            BELROREL_EXAM_PARAMETER parameter = GetExamParameterForWorklist(
                selectedWorks, allWorks, updateUI);

            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060023", "On Worklist to Exam",
                "On Worklist to Exam", null, null, null));
            MessageExchange.NextStep("Worklist", "Exam", parameter);
        }

        #endregion

        #region Save To Local

        /// <summary>
        /// Stores works in the local database without opening any step. When the
        /// Work_Open_SelectedWorks setting is yes, only the selection is stored. Otherwise a single
        /// selection widens to every work of that patient found in allWorks, and several selected
        /// works are stored as they are. Example: one selected work whose patient has three works
        /// in allWorks stores three.
        /// </summary>
        public void SaveToLocal(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks,
            Action<IList<BELROREL_WORK>> updateDeletedItems)
        {
            if (selectedWorks.Count == 0)
            {
                throw new NoSelectionException();
            }

            IList<BELROREL_WORK> works;
            if (ConfigManager.SystemConfig["Work_Open_SelectedWorks"].Ex_IsYes())
            {
                works = selectedWorks;
            }
            else
            {
                // ToArray copies the result into an array, so works is a fixed list taken at this
                // point.
                works = (selectedWorks.Count == 1
                    ? m_WorkListProxy.GetWorksOfSamePatient(
                        selectedWorks[0], allWorks)
                    : selectedWorks).ToArray();
            }

            // The protocol code is copied only on the selected works. Works added by the widening
            // above are stored without this step.
            foreach (BELROREL_WORK eWork in selectedWorks)
            {
                if (!string.IsNullOrEmpty(eWork.ScheduledProtocolCodeValue)
                    && ConfigManager.Procedure.GetProcedureByCode(
                            eWork.ScheduledProtocolCodeValue) != null)
                {
                    eWork.PerformedProtocolCodeValue =
                        eWork.ScheduledProtocolCodeValue;
                }
            }

            // updateDeletedItems receives the same list that was just stored, including any works
            // the widening added.
            m_WorkListProxy.AddWorklistToLocalDB(works);
            if (updateDeletedItems != null)
            {
                updateDeletedItems(works);
            }
        }

        #endregion
        #region ToReview

        /// <summary>
        /// Opens review from the local list. The PACS dongle check runs before anything else.
        /// GetOutputParameter with true keeps only ACCEPT images whose files exist, and it throws
        /// when none remain.
        /// </summary>
        public void GotoView(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks)
        {
            if (!CustomDogCheck.Instance.VerifyPACS(true))
            {
                Loggers.LogForWorkFlow.error(
                    "No Dongle or Dongle is invalid: OnLocalToReview",
                    StrLogSource);
                throw new DongleException(
                    "No Dongle or Dongle is invalid: OnLocalToReview");
            }
            BELROREL_OUTPUT_PARAMETER parameter = GetOutputParameter(
                selectedWorks, allWorks, true);

            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060016", "On Local to Review",
                "On Local to Review", null, null, null));
            MessageExchange.NextStep("Local", "Review", parameter);
        }

        /// <summary>
        /// Same flow as GotoView, but logged and routed as Worklist to Review.
        /// </summary>
        public void DEL_GotoView(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks)
        {
            if (!CustomDogCheck.Instance.VerifyPACS(true))
            {
                Loggers.LogForWorkFlow.error(
                    "No Dongle or Dongle is invalid: OnWorklistToReview",
                    StrLogSource);
                throw new DongleException(
                    "No Dongle or Dongle is invalid: OnWorklistToReview");
            }
            BELROREL_OUTPUT_PARAMETER parameter = GetOutputParameter(
                selectedWorks, allWorks, true);

            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060060", "On Worklist to Review",
                "On Worklist to Review", null, null, null));
            MessageExchange.NextStep("Worklist", "Review", parameter);
        }

        #endregion
        #region ToPrint

        /// <summary>
        /// Printing needs both the PACS and the printer dongle checks to pass. Either failure logs
        /// and throws before the output parameter is built.
        /// </summary>
        public void GotoPrint(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks)
        {
            if (!CustomDogCheck.Instance.VerifyPACS(true)
                || !CustomDogCheck.Instance.VerifyPRINTER(true))
            {
                Loggers.LogForWorkFlow.error(
                    "No Dongle or Dongle is invalid: OnLocalToPrint",
                    StrLogSource);
                throw new DongleException(
                    "No Dongle or Dongle is invalid: OnLocalToReview");
            }
            BELROREL_OUTPUT_PARAMETER parameter = GetOutputParameter(
                selectedWorks, allWorks, true);

            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060017", "On Local to Print",
                "On Local to Print", null, null, null));
            MessageExchange.NextStep("Local", "Print", parameter);
        }

        #endregion
        #region ToReport

        /// <summary>
        /// Opens review for one study and then hands its StudyInstanceUID to the report UI. The
        /// checks run in this order: dongle, empty selection, more than one work, no files. The
        /// files come from DicomProxy by study ID rather than from the view table, so the ACCEPT
        /// filter of GetImageFilesFromWork does not apply here.
        /// </summary>
        public void GotoReport(
            IList<BELROREL_WORK> selectedWorks, Action<string> toReportUI)
        {
            if (!CustomDogCheck.Instance.VerifyPACS(false)
                || !CustomDogCheck.Instance.VerifyReport())
            {
                Loggers.LogForWorkFlow.error(
                    "No Dongle or Dongle is invalid: OnLocalToReport",
                    StrLogSource);
                throw new DongleException(
                    "No Dongle or Dongle is invalid: OnLocalToReport");
            }
            if (selectedWorks == null || selectedWorks.Count == 0)
            {
                throw new NoSelectionException();
            }
            if (selectedWorks.Count > 1)
            {
                throw new OverSelectionException();
            }

            List<string> listImageFiles = PACS_GetComletedImageFiles(
                selectedWorks[0]);
            if (listImageFiles.Count == 0)
            {
                throw new NoImageAvailableException();
            }

            BELROREL_OUTPUT_PARAMETER parameter = new BELROREL_OUTPUT_PARAMETER
                {
                    WorkList = new List<BELROREL_WORK>(),
                    ImageFileList = new List<string>()
                };
            parameter.WorkList.Add(selectedWorks[0]);
            parameter.ImageFileList.AddRange(listImageFiles);

            Loggers.LogForWorkFlow.info("OnLocalToReview", StrLogSource);
            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060016", "On Local to Review",
                "On Local to Review", null, null, null));
            // NextStep runs before toReportUI, so the review step has already been requested when
            // the report callback runs, whatever that callback does.
            MessageExchange.NextStep("Local", "Review", parameter);

            if (toReportUI != null)
            {
                string studyInstanceUid = selectedWorks[0].StudyInstanceUID;
                Loggers.LogForWorkFlow.debug(string.Format(
                    "ToReport: StudyInstanceUID({0})", studyInstanceUid),
                    StrLogSource);
                toReportUI(studyInstanceUid);
            }
        }

        /// <summary>
        /// Writes the report status for the study through WorklistProxy. Nothing is checked or
        /// returned here.
        /// </summary>
        public void UpdateReportStatus(
            string studyInstanceUid, string reportStatus)
        {
            Loggers.LogForWorkFlow.info(string.Format(
                "UpdateWorkReportStatus -> DB: " +
                    "StudyInstanceUID({0}), ReportStatus({1})",
                studyInstanceUid, reportStatus), StrLogSource);
            m_WorkListProxy.UpdateWorkReportStatus(
                studyInstanceUid, reportStatus);
        }

        #endregion
        #region Open Study

        /// <summary>
        /// Chooses the step from the status. A StudyStatus exactly equal to COMPLETED opens review,
        /// and any other value opens exam after the dongle check. For review, local works keep only
        /// ACCEPT images, while works that Ex_IsFromRemote marks keep images of every status. Both
        /// keep only files that exist on disk.
        /// </summary>
        public void OpenStudy(BELROREL_WORK work)
        {
            if (work.StudyStatus == "COMPLETED")
            {
                BELROREL_OUTPUT_PARAMETER parameter = new BELROREL_OUTPUT_PARAMETER
                    {
                        WorkList = new List<BELROREL_WORK>(),
                        ImageFileList = new List<string>()
                    };

                List<string> imageFileList = GetImageFilesFromWork(
                    work, !work.Ex_IsFromRemote());
                if (imageFileList.Count == 0)
                {
                    throw new NoImageAvailableException();
                }

                parameter.WorkList.Add(work);
                parameter.ImageFileList.AddRange(imageFileList);
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                    "02060016", "On Local to Review",
                    "On Local to Review", null, null, null));
                MessageExchange.NextStep("Local", "Review", parameter);
            }
            else
            {
                // Only the exam branch needs the dongle, so completed studies can be reviewed
                // without it.
                if (!WorkFlow.Instance.bAllowToActualExposeMode)
                {
                    throw new DongleException("No Dongle or Dongle is invalid");
                }

                BELROREL_EXAM_PARAMETER parameter = new BELROREL_EXAM_PARAMETER
                    {
                        WorkList = new List<BELROREL_WORK>()
                    };
                parameter.WorkList.Add(work);
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                    "02060015", "On Local to Exam",
                    "On Local to Exam", null, null, null));
                MessageExchange.NextStep("Local", "Exam", parameter);
            }
        }

        /// <summary>
        /// Sends the single work to exam without copying protocol codes and without touching the
        /// local database.
        /// </summary>
        public void OpenUncompletedStudy(BELROREL_WORK work)
        {
            if (!WorkFlow.Instance.bAllowToActualExposeMode)
            {
                throw new DongleException("No Dongle or Dongle is invalid");
            }

            BELROREL_EXAM_PARAMETER parameter = new BELROREL_EXAM_PARAMETER
                {
                    WorkList = new List<BELROREL_WORK>()
                };
            parameter.WorkList.Add(work);
            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060023", "On Worklist to Exam",
                "On Worklist to Exam", null, null, null));
            MessageExchange.NextStep("Worklist", "Exam", parameter);
        }

        /// <summary>
        /// Stores the work first when it has no StudyID or the database has no work with that ID,
        /// so the exam step receives a work that has been written locally.
        /// </summary>
        public void DEL_OpenUncompletedStudy(BELROREL_WORK work)
        {
            if (!WorkFlow.Instance.bAllowToActualExposeMode)
            {
                throw new DongleException("No Dongle or Dongle is invalid");
            }
            if(string.IsNullOrEmpty(work.StudyID)
               || m_WorkListProxy.GetWork(work.StudyID) == null)
            {
                m_WorkListProxy.AddWorklistToLocalDB(work, work.WorkRef);
            }
            
            BELROREL_EXAM_PARAMETER parameter = new BELROREL_EXAM_PARAMETER
                {
                    WorkList = new List<BELROREL_WORK>()
                };
            parameter.WorkList.Add(work);
            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060023", "On Worklist to Exam",
                "On Worklist to Exam", null, null, null));
            MessageExchange.NextStep("Worklist", "Exam", parameter);
        }

        /// <summary>
        /// Uses the same existence test as DEL_OpenUncompletedStudy. An empty StudyID counts as
        /// missing, so such a work is added on every call.
        /// </summary>
        public void WorklistToLocalDB(BELROREL_WORK work)
        {
            if (string.IsNullOrEmpty(work.StudyID)
                || m_WorkListProxy.GetWork(work.StudyID) == null)
            {
                m_WorkListProxy.AddWorklistToLocalDB(work, work.WorkRef);
            }
        }

        /// <summary>
        /// Opens review with only ACCEPT images that exist on disk, and throws when none exist.
        /// Unlike OpenStudy, no status check is made.
        /// </summary>
        public void OpenCompletedStudy(BELROREL_WORK work)
        {
            List<string> imageFileList = GetImageFilesFromWork(work, true);
            if (imageFileList.Count == 0)
            {
                throw new NoImageAvailableException();
            }

            BELROREL_OUTPUT_PARAMETER parameter = new BELROREL_OUTPUT_PARAMETER
                {
                    WorkList = new List<BELROREL_WORK>(),
                    ImageFileList = new List<string>()
                };
            parameter.WorkList.Add(work);
            parameter.ImageFileList.AddRange(imageFileList);
            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060060", "On Worklist to Review",
                "On Worklist to Review", null, null, null));
            MessageExchange.NextStep("Worklist", "Review", parameter);
        }

        /// <summary>
        /// Unlike DEL_OpenUncompletedStudy, this stores the work without an existence check, after
        /// copying the scheduled protocol code when the procedure config knows it. The database
        /// write and the UI update come before the MPPS call and the step switch. A failed MPPS
        /// check is only logged, so the exam still opens.
        /// </summary>
        public void OpenWorklistStudy(
            BELROREL_WORK work, Action<IList<BELROREL_WORK>> updateUI)
        {
            if (!WorkFlow.Instance.bAllowToActualExposeMode)
            {
                throw new DongleException("No Dongle or Dongle is invalid");
            }
            if ((!string.IsNullOrEmpty(work.ScheduledProtocolCodeValue))
                && ConfigManager.Procedure.GetProcedureByCode(
                    work.ScheduledProtocolCodeValue) != null)
            {
                work.PerformedProtocolCodeValue =
                    work.ScheduledProtocolCodeValue;
            }
            m_WorkListProxy.AddWorklistToLocalDB(work, work.WorkRef);
            if (updateUI != null)
            {
                updateUI(new[] {work});
            }
            BELROREL_EXAM_PARAMETER parameter = new BELROREL_EXAM_PARAMETER
                {
                    WorkList = new List<BELROREL_WORK>()
                };
            parameter.WorkList.Add(work);
            if (CustomDogCheck.Instance.VerifyMPPS(false))
            {
                parameter.WorkList.ForEach(
                    w => m_DicomProxy.MPPSStudy(w, null));
            }
            else
            {
                Loggers.LogForWorkFlow.error(
                    "MPPSStudy: Dog is invalid", StrLogSource);
            }
            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060023", "On Worklist to Exam",
                "On Worklist to Exam", null, null, null));
            MessageExchange.NextStep("Worklist", "Exam", parameter);
        }

        #endregion
        #region Remote Work Flow

        /// <summary>
        /// Sets the Name of the node object returned by ConfigManager to Local before returning it.
        /// </summary>
        public static DicomNode GetLocalDicomNode()
        {
            DicomNode localDN = ConfigManager.GetLocalDicomNode();
            localDN.Name = "Local";
            return localDN;
        }

        /// <summary>
        /// A node counts as local only when its host name is the literal text 127.0.0.1. Any other
        /// host name, such as localhost, sends the remote methods down their retrieve branch.
        /// </summary>
        private bool IsEqualLocalDicomNode(DicomNode dn)
        {
            return dn.HostName == "127.0.0.1";
        }

        /// <summary>
        /// Reviews one archived study. When RetrieveDestination is local, the file names come
        /// straight from DicomProxy by study ID. Otherwise the study is first retrieved from
        /// RetrieveDestination into the local node, and then local images of every status whose
        /// files exist are collected. An empty result throws NoImageAvailableException.
        /// </summary>
        public void ShowViewOfExactStudyForRemote(BELROREL_WORK work)
        {
            if (!CustomDogCheck.Instance.VerifyPACS(true))
            {
                Loggers.LogForWorkFlow.error(
                    "No Dongle or Dongle is invalid: OnRemoteToReview",
                    StrLogSource);
                throw new DongleException(
                    "No Dongle or Dongle is invalid: OnRemoteToReview");
            }

            BELROREL_OUTPUT_PARAMETER parameter = null;
            if (IsEqualLocalDicomNode(RetrieveDestination))
            {
                List<string> arrs = m_DicomProxy.PACS_GetFileNameByStudyID(work.StudyID);
                parameter = new BELROREL_OUTPUT_PARAMETER
                    {
                        WorkList = new List<BELROREL_WORK> { work },
                        ImageFileList = arrs
                    };
            }
            else
            {
                Loggers.LogForWorkFlow.info(
                    "Retrieve study -> PPACS", StrLogSource);
                DicomProxy.PACS_Retrieve(
                    RetrieveDestination, ConfigManager.GetLocalDicomNode(),
                    work, null);
                // This overload returns null instead of throwing when no files are found. The
                // check below turns that null into NoImageAvailableException.
                parameter = GetOutputParameter(
                    new List<BELROREL_WORK> { work }, false);
            }
            if (parameter == null || parameter.ImageFileList.Count == 0)
            {
                throw new NoImageAvailableException();
            }

            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060028", "On Archive to Review",
                "On Archive to Review", null, null, null));
            MessageExchange.NextStep("Remote", "Review", parameter);
        }

        /// <summary>
        /// Reviews one or more archived studies. In the local branch the Work_Open_SelectedWorks
        /// widening applies, and every file DicomProxy lists for each study is appended in work
        /// order. In the remote branch each selected work is retrieved from RetrieveDestination.
        /// GetOutputParameter then applies the same widening, keeps images of every status whose
        /// files exist, and throws when none exist.
        /// </summary>
        public void ShowViewsOfSamePatientForRemote(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks)
        {
            if (!CustomDogCheck.Instance.VerifyPACS(true))
            {
                Loggers.LogForWorkFlow.error(
                    "No Dongle or Dongle is invalid: OnRemoteToReview",
                    StrLogSource);
                throw new DongleException(
                    "No Dongle or Dongle is invalid: OnRemoteToReview");
            }

            BELROREL_OUTPUT_PARAMETER parameter = null;
            if (IsEqualLocalDicomNode(RetrieveDestination))
            {
                IList<BELROREL_WORK> works;
                if (ConfigManager.SystemConfig["Work_Open_SelectedWorks"]
                    .Ex_IsYes())
                {
                    works = selectedWorks;
                }
                else
                {
                    works = selectedWorks.Count == 1
                        ? m_WorkListProxy.GetWorksOfSamePatient(
                            selectedWorks[0], allWorks).ToList()
                        : selectedWorks;
                }
                parameter = new BELROREL_OUTPUT_PARAMETER
                    {
                        WorkList = works.ToList(),
                        ImageFileList = new List<string>()
                    };

                foreach (List<string> fileNames in
                    works.Select(work => m_DicomProxy.PACS_GetFileNameByStudyID(work.StudyID)))
                {
                    parameter.ImageFileList.AddRange(fileNames);
                }
            }
            else
            {
                Loggers.LogForWorkFlow.info(
                    "Retrieve study -> PPACS", StrLogSource);
                // Only the works in the selection are passed to PACS_Retrieve. The widening
                // happens afterwards, inside GetOutputParameter.
                selectedWorks.ToList().ForEach(w =>
                    DicomProxy.PACS_Retrieve(
                        RetrieveDestination, ConfigManager.GetLocalDicomNode(),
                        w, null));
                parameter = GetOutputParameter(
                    selectedWorks, allWorks, false);
            }
            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060028", "On Archive to Review",
                "On Archive to Review", null, null, null));
            MessageExchange.NextStep("Remote", "Review", parameter);
        }

        #endregion
        #region Print Remote Study

        /// <summary>
        /// Same shape as ShowViewsOfSamePatientForRemote, with two differences: both the PACS and
        /// the printer dongle checks must pass, and the remote branch retrieves from the first node
        /// in ConfigManager.GetDicomNodes() rather than from RetrieveDestination.
        /// </summary>
        public void GotoPrintForRemote(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks)
        {
            if (!CustomDogCheck.Instance.VerifyPACS(true)
                || !CustomDogCheck.Instance.VerifyPRINTER(true))
            {
                Loggers.LogForWorkFlow.error(
                    "No Dongle or Dongle is invalid: OnLocalToPrint",
                    StrLogSource);
                throw new DongleException(
                    "No Dongle or Dongle is invalid: OnLocalToReview");
            }

            BELROREL_OUTPUT_PARAMETER parameter = null;
            if (IsEqualLocalDicomNode(RetrieveDestination))
            {
                IList<BELROREL_WORK> works;
                if (ConfigManager.SystemConfig["Work_Open_SelectedWorks"]
                    .Ex_IsYes())
                {
                    works = selectedWorks;
                }
                else
                {
                    works = selectedWorks.Count == 1
                        ? m_WorkListProxy.GetWorksOfSamePatient(
                            selectedWorks[0], allWorks).ToList()
                        : selectedWorks;
                }
                parameter = new BELROREL_OUTPUT_PARAMETER
                    {
                        WorkList = works.ToList(),
                        ImageFileList = new List<string>()
                    };

                foreach (List<string> fileNames in
                    works.Select(work => m_DicomProxy.PACS_GetFileNameByStudyID(work.StudyID)))
                {
                    parameter.ImageFileList.AddRange(fileNames);
                }
            }
            else
            {
                Loggers.LogForWorkFlow.info(
                    "Retrieve study -> PPACS", StrLogSource);
                selectedWorks.ToList().ForEach(w =>
                    DicomProxy.PACS_Retrieve(
                        ConfigManager.GetDicomNodes()[0],
                        ConfigManager.GetLocalDicomNode(), w, null));
                parameter = GetOutputParameter(
                    selectedWorks, allWorks, false);
            }

            BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                "02060029", "On Archive to Print",
                "On Archive to Print", null, null, null));
            MessageExchange.NextStep("Remote", "Print", parameter);
        }

        /// <summary>
        /// Does nothing when RetrieveDestination is local. Otherwise each selected work is
        /// retrieved from the first configured DICOM node into the local node.
        /// </summary>
        public void SaveToLocalForRemote(List<BELROREL_WORK> selectedWorks)
        {
            if (IsEqualLocalDicomNode(RetrieveDestination))
            {
                return;
            }

            selectedWorks.ForEach(w =>
                DicomProxy.PACS_Retrieve(ConfigManager.GetDicomNodes()[0],
                    ConfigManager.GetLocalDicomNode(), w, null));
        }

        /// <summary>
        /// Previews exist only for exactly one selected study with a local destination, and this is
        /// checked before the dongle. Files missing on disk are skipped. Each preview loads the
        /// file that CommonMethods.GetIcon returns for the image.
        /// </summary>
        public List<ImageViewerProcess> GetPreviewsOfRemote(
            IList<BELROREL_WORK> selectedWorks)
        {
            if (selectedWorks.Count != 1
                || (!IsEqualLocalDicomNode(RetrieveDestination)))
            {
                throw new NoPreviewException();
            }
            if (!CustomDogCheck.Instance.VerifyPACS(true))
            {
                Loggers.LogForWorkFlow.error(
                    "No Dongle or Dongle is invalid: GerPreview",
                    StrLogSource);
                throw new DongleException();
            }

            List<ImageViewerProcess> images = new List<ImageViewerProcess>();
            List<string> arrs = m_DicomProxy.PACS_GetFileNameByStudyID(
                selectedWorks[0].StudyID);
            foreach (string item in arrs)
            {
                if (!File.Exists(item))
                {
                    continue;
                }

                string iconFile = CommonMethods.Instance.GetIcon(item, true);
                ImageViewerProcess imageItem = new ImageViewerProcess();
                imageItem.LoadImage(iconFile);
                images.Add(imageItem);
            }

            return images;
        }

        #endregion

        #endregion
        #region Local Work Flow

        /// <summary>
        /// Validation only. Returns normally when the selection is not empty and WorklistProxy
        /// reports that all works belong to one patient, and throws otherwise.
        /// </summary>
        public void EditPatient(IList<BELROREL_WORK> works)
        {
            if (works.Count == 0)
            {
                throw new NoSelectionException();
            }
            if (!m_WorkListProxy.IsWorksOfSamePatient(works))
            {
                throw new NotOfSamePatientException();
            }
        }

        /// <summary>
        /// The lock test applies only to a single selection: a StudyLock that is set and does not
        /// contain UNLOCKED throws. Example: LOCKED throws, while UNLOCKED or an empty value
        /// passes. With several works selected, no lock test is made here. After the user confirms,
        /// the works and the callback are stored in fields and DoDeleteLocalWorklist is passed to
        /// StartLockAsyncThread.
        /// </summary>
        public void DeleteWorks(
            IList<BELROREL_WORK> works, Action<IList<BELROREL_WORK>> updateUI)
        {
            if (works.Count == 0)
            {
                throw new NoSelectionException();
            }
            if (works.Count == 1
                && !string.IsNullOrEmpty(works[0].StudyLock)
                && !works[0].StudyLock.Contains("UNLOCKED"))
            {
                throw new StudyLockedException();
            }

            if (MsgBox.ShowOkOrCancel(MyPage,
                ConfigManager.DROCUMResource["Work_MsgBox_DeleteItems"], "",
                ConfigManager.DROCUMResource["MsgBox_Ok"],
                ConfigManager.DROCUMResource["MsgBox_Cancel"]))
            {
                // Both fields must be set before the thread starts, because DoDeleteLocalWorklist
                // reads them instead of taking arguments.
                temp_worksForDelete = works;
                UpdateUI = updateUI;
                CommonMethods.Instance.StartLockAsyncThread(
                    DoDeleteLocalWorklist, MyPage,
                    ConfigManager.DROCUMResource["Work_MsgBox_DeletingStudies"],
                    null);
            }
        }

        /// <summary>
        /// Works passed from DeleteWorks to DoDeleteLocalWorklist. Set just before the lock thread
        /// starts, and replaced by the next delete.
        /// </summary>
        private IList<BELROREL_WORK> temp_worksForDelete;

        /// <summary>
        /// Runs on the lock thread. Only works whose study and images were removed go on to the
        /// database delete, and only those are audited as deleted. Exceptions are logged, not
        /// rethrown, so the caller is never told of a failure.
        /// </summary>
        private void DoDeleteLocalWorklist()
        {
            try
            {
                Loggers.LogForWorkFlow.info(
                    "Delete local study...", StrLogSource);
                Loggers.LogForWorkFlow.info(string.Format("Study count: {0}",
                    temp_worksForDelete.Count), StrLogSource);

                // The Where clause calls DeleteStudyWithImage for each work while ToList runs, so
                // study and image removal happen here. The list keeps only works for which it
                // returned true.
                List<BELROREL_WORK> worksForDelete = temp_worksForDelete.Where(
                    work => m_WorkListProxy.DeleteStudyWithImage(work)).ToList();

                Loggers.LogForWorkFlow.info("DeleteWork -> DB", StrLogSource);
                if (m_WorkListProxy.DeleteWork(worksForDelete))
                {
                    worksForDelete.ForEach(w =>
                        AuditAgent.Instance.DeleteStudySuccessful(
                            w.StudyInstanceUID, string.Format("PID: {0}", w.PatientID)));
                    AuditAgent.Instance.Commit();
                    if (UpdateUI != null)
                    {
                        // The callback receives the works from the original selection that are not
                        // locked, chosen again by StudyLock, rather than the list of works the
                        // database delete reported on.
                        UpdateUI(temp_worksForDelete.Where(w =>
                            string.IsNullOrEmpty(w.StudyLock)
                            || w.StudyLock.Contains("UNLOCKED")).ToList());
                    }
                }
                Loggers.LogForWorkFlow.info("Delete local study done", StrLogSource);
            }catch(Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), StrLogSource);
            }
        }

        /// <summary>
        /// Toggles each work. An empty StudyLock or exactly UNLOCKED locks the work, exactly LOCKED
        /// unlocks it, and any other value is skipped. The system log entry is written before the
        /// database call, and StudyLock in memory changes only when that call returns true. A
        /// failed call therefore leaves the row as it was, while the log entry remains.
        /// </summary>
        public void LockSwitch(IList<BELROREL_WORK> works)
        {
            if (works.Count == 0)
            {
                throw new NoSelectionException();
            }

            Loggers.LogForWorkFlow.info("Lock / unlock study...", StrLogSource);

            foreach (BELROREL_WORK selectedWork in works)
            {
                Loggers.LogForWorkFlow.info(string.Format(
                    "PatientId({0}), StudyId({1})",
                    selectedWork.PatientID, selectedWork.StudyID),
                    StrLogSource);
                if (string.IsNullOrEmpty(selectedWork.StudyLock)
                    || selectedWork.StudyLock.Equals("UNLOCKED"))
                {
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                        "04050006",
                        "Lock Study",
                        string.Format(
                            "Lock Study: PatientName({0}), PatientID({1}), StudyInstanceUID({2})",
                            selectedWork.PatientName, selectedWork.PatientID,
                            selectedWork.StudyInstanceUID),
                        null, null, null));
                    Loggers.LogForWorkFlow.info("LockStudy -> DB", StrLogSource);
                    if (m_WorkListProxy.LockStudy(selectedWork))
                    {
                        selectedWork.StudyLock = "LOCKED";
                    }
                }
                else if (selectedWork.StudyLock.Equals("LOCKED"))
                {
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                        "04050007",
                        "Unlock Study",
                        string.Format(
                            "Unlock Study: PatientName({0}), PatientID({1}), StudyInstanceUID({2})",
                            selectedWork.PatientName, selectedWork.PatientID,
                            selectedWork.StudyInstanceUID),
                        null, null, null));
                    Loggers.LogForWorkFlow.info("LockStudy -> DB", StrLogSource);
                    if (m_WorkListProxy.UnlockStudy(selectedWork))
                    {
                        selectedWork.StudyLock = "UNLOCKED";
                    }
                }
            }

            Loggers.LogForWorkFlow.info("Lock / unlock study done", StrLogSource);
        }

        /// <summary>
        /// Collects the ACCEPT images that exist on disk for every work, throws if there are none,
        /// and passes them to CommonMethods.ExportFiles as one string joined with |. Each work's
        /// system log entry is written before its images are looked up. The audit entries are made
        /// for every work after ExportFiles returns, including works that contributed no images.
        /// </summary>
        public void Export(IList<BELROREL_WORK> works)
        {
            if (works.Count == 0)
            {
                throw new NoSelectionException();
            }

            Loggers.LogForWorkFlow.info("Export local study...", StrLogSource);
            Loggers.LogForWorkFlow.info(
                string.Format("Study count: {0}", works.Count), StrLogSource);

            // Joined by plain concatenation, so the folder lies inside AppUsrTempPath only when
            // that path ends with a directory separator.
            string exportDirPath = WorkFlow.Instance.AppUsrTempPath
                                   + "ExportDirectory";
            if (!Directory.Exists(exportDirPath))
            {
                Directory.CreateDirectory(exportDirPath);
            }

            List<string> imageFiles = new List<string>();
            foreach (BELROREL_WORK eWork in works)
            {
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog(
                    "04050008",
                    "Export Image",
                    string.Format(
                        "Export Image: PatientName({0}), PatientID({1}), StudyInstanceUID({2})",
                        eWork.PatientName, eWork.PatientID,
                        eWork.StudyInstanceUID),
                    null,
                    null,
                    null));

                Loggers.LogForWorkFlow.info(string.Format(
                    "GetWorkImageFiles -> DB: StudyId({0})",
                    eWork.StudyID),
                    StrLogSource);
                imageFiles.AddRange(GetImageFilesFromWork(eWork, true));
            }
            if (imageFiles.Count == 0)
            {
                throw new NoImageAvailableException();
            }

            string[] allFiles = imageFiles.ToArray();
            Loggers.LogForWorkFlow.info(string.Format(
                "Image count: {0}", allFiles.Length), StrLogSource);
            CommonMethods.ExportFiles(
                exportDirPath, string.Join("|", allFiles));

            works.ToList().ForEach(w =>
                AuditAgent.Instance.ExportStudySuccessful(
                    w.StudyInstanceUID, null));
            AuditAgent.Instance.Commit();

            Loggers.LogForWorkFlow.info("Export local study done", StrLogSource);
        }

        /// <summary>
        /// Builds one list row with the work in Tag. Before binding, it changes the work object
        /// itself: the age is computed from the date of birth when the age is empty and the date is
        /// set, the description comes from the performed protocol's procedure for scheduled works
        /// that Ex_IsFromRis marks, and sex U becomes blank. Any exception is logged and null is
        /// returned, so callers must handle a null row.
        /// </summary>
        public ListViewItem CreateListViewItem(BELROREL_WORK work)
        {
            try
            {
                if (string.IsNullOrEmpty(work.PatientAge)
                    && work.PatientDOB != DateTime.MinValue)
                {
                    work.PatientAge
                        = WorklistProxy.GetActAge(work.PatientDOB);
                }
                if (work.Ex_IsFromRis() && (work.StudyStatus == "SCHEDULED"))
                {
                    Procedure procedure = ConfigManager.Procedure[
                        work.PerformedProtocolCodeValue];
                    if (procedure != null)
                    {
                        work.StudyDescription
                            = procedure.ProcedureDescription;
                    }
                }
                if (work.PatientSex == "U")
                {
                    work.PatientSex = string.Empty;
                }

                ListViewItem item = new ListViewItem {Tag = work};
                // Reset before each row, so ConvertObjectToString gives the first DateTime of this
                // row the short date form. The property values are read only when ToArray runs,
                // which is after this reset.
                flag_datetime = 0;
                // A new ListViewItem already holds one sub-item for its own text, so these values
                // follow it, one per matched property in header order.
                item.SubItems.AddRange(
                    CustomBindingHeaderProperties.Select(p => p.GetValue(work, null))
                    .Select(ConvertObjectToString).ToArray());
                return item;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), StrLogSource);
                return null;
            }
        }

        /// <summary>
        /// Returns one text for each extra header whose name, trimmed and upper-cased, is DAP.
        /// Other headers add nothing, so the list can be shorter than the header list. If anything
        /// throws, the error is logged and null is returned.
        /// </summary>
        public List<string> CreateListViewItemEx(BELROREL_WORK work)
        {
            try
            {
                List<string> subItems = new List<string>();
                foreach (var item in m_ColumnHeaderInfoListEx)
                {
                    switch (item.Name.ToUpperInvariant().Trim())
                    {
                        case "DAP":
                            subItems.Add(GetDAPOfWork(work));
                            break;
                    }
                }
                return subItems;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), StrLogSource);
                return null;
            }
        }

        /// <summary>
        /// float.TryParse uses the current culture, so the dots in Reserve2 are first replaced by
        /// the current decimal separator. Example: 12.5 with a comma separator becomes 12,5 and
        /// parses to twelve and a half. When parsing fails, dapValue is 0 and 0 is what gets
        /// formatted.
        /// </summary>
        private string GetDAPOfWork(BELROREL_WORK work)
        {
            float dapValue = 0f;
            float.TryParse(work.Reserve2.Replace(".",
                WorkFlow.Instance.CurrentDecimalSeparator), out dapValue);
            return BusinessLogic.GetDapValue(dapValue,
                true);
        }

        /// <summary>
        /// Builds thumbnails for works of one patient, with the first selected work as the info's
        /// Work. A view without images gives one placeholder, the view's coach image under
        /// AppStartPath, with status NORMAL. Each existing image file gives its icon with status
        /// ACCEPT, or REJECT for any other status. Each missing file gives a placeholder like an
        /// empty view.
        /// </summary>
        public ThumbnailInfo DEL_GetThumbnailList(
            IList<BELROREL_WORK> selectedWorks)
        {
            if (selectedWorks == null || selectedWorks.Count == 0)
            {
                throw new NoSelectionException();
            }
            if (!m_WorkListProxy.IsWorksOfSamePatient(selectedWorks))
            {
                throw new NotOfSamePatientException();
            }

            ThumbnailInfo thumbnails = new ThumbnailInfo
                {
                    Work = selectedWorks[0],
                    ThumbnailViews = new List<ThumbnailView>()
                };
            foreach (BELROREL_WORK work in selectedWorks)
            {
                List<BELROREL_VIEW> views = m_ViewProxy.LoadViewImageByWork(work.StudyID);
                if (views == null || views.Count == 0)
                {
                    continue;
                }

                foreach (BELROREL_VIEW viewItem in views)
                {
                    if (viewItem.LocalImageList == null
                        || viewItem.LocalImageList.Count == 0)
                    {
                        // Display nil image
                        ThumbnailView tmpItemThum = new ThumbnailView();
                        viewItem.ViewsObject = ConfigManager.View.GetViewsByViewID(viewItem.ViewID);
                        tmpItemThum.ThumbnailFileName = WorkFlow.Instance.AppStartPath + viewItem.ViewsObject.ViewCoachName;
                        tmpItemThum.ViewDescription = viewItem.ViewDescription;
                        tmpItemThum.ViewStatus = "NORMAL";
                        thumbnails.ThumbnailViews.Add(tmpItemThum);
                        continue;
                    }

                    foreach (BELROREL_LOCAL_IMAGE imageItem in viewItem.LocalImageList)
                    {
                        ThumbnailView tmpItemThum = new ThumbnailView();

                        if (!String.IsNullOrEmpty(imageItem.ImageFileName) && File.Exists(imageItem.ImageFileName))
                        {
                            tmpItemThum.ThumbnailFileName = CommonMethods.Instance.GetIcon(imageItem.ImageFileName, true);
                            tmpItemThum.ViewDescription = viewItem.ViewDescription;
                            tmpItemThum.ViewStatus = imageItem.ImageStatus == "ACCEPT" ? "ACCEPT" : "REJECT";
                            thumbnails.ThumbnailViews.Add(tmpItemThum);
                        }
                        else  // set nil image if image file does not exist
                        {
                            viewItem.ViewsObject = ConfigManager.View.GetViewsByViewID(viewItem.ViewID);
                            if (viewItem.ViewsObject == null)
                            {
                                Loggers.LogForException.error(String.Format("Current View:{0} Not match", viewItem.ViewID), StrLogSource);
                                // An unknown view ID is logged and ends the loop over this view's
                                // images, so its later images get no thumbnail. The other views
                                // are still processed.
                                break;
                            }
                            tmpItemThum.ThumbnailFileName = WorkFlow.Instance.AppStartPath + viewItem.ViewsObject.ViewCoachName;
                            tmpItemThum.ViewDescription = viewItem.ViewDescription;
                            tmpItemThum.ViewStatus = "NORMAL";
                            thumbnails.ThumbnailViews.Add(tmpItemThum);
                        }
                    }
                }
            }

            return thumbnails;
        }

        /// <summary>
        /// Lists every file DicomProxy has for each study as an icon thumbnail, with no description
        /// or status set. Works with no files are skipped, and an empty result is returned without
        /// an exception.
        /// </summary>
        public ThumbnailInfo DEL_GetCompletedThumbnailList(
            IList<BELROREL_WORK> selectedWorks)
        {
            if (selectedWorks == null || selectedWorks.Count == 0)
            {
                throw new NoSelectionException();
            }
            if (!m_WorkListProxy.IsWorksOfSamePatient(selectedWorks))
            {
                throw new NotOfSamePatientException();
            }

            ThumbnailInfo thumbnails = new ThumbnailInfo
                {
                    Work = selectedWorks[0],
                    ThumbnailViews = new List<ThumbnailView>()
                };
            foreach (BELROREL_WORK work in selectedWorks)
            {
                List<string> imageFiles = m_DicomProxy.PACS_GetFileNameByStudyID(work.StudyID);
                if (imageFiles == null || imageFiles.Count == 0)
                {
                    continue;
                }
                foreach (string imageItem in imageFiles)
                {
                    ThumbnailView tmpItemThum = new ThumbnailView
                        {
                            ThumbnailFileName =
                                CommonMethods.Instance.GetIcon(imageItem, true)
                        };
                    thumbnails.ThumbnailViews.Add(tmpItemThum);
                }
            }

            return thumbnails;
        }

        /// <summary>
        /// Sends the waiting room a numbered list of waiting patients. Scheduled works always
        /// qualify. IN PROGRESS works qualify only when WaitingRoom_Show_InProgressStudy is yes,
        /// because &amp;&amp; binds tighter than ||. The list is sorted ascending by the configured
        /// field and cut to WaitingRoom_PatientNumber entries. Nothing is sent when the waiting
        /// room is not connected.
        /// </summary>
        public void SendParameterToWaitingRoom(
            IEnumerable<BELROREL_WORK> works)
        {
            try
            {
                if (!Constants.IsWaitingRoomConnected)
                {
                    Loggers.LogForWorkFlow.info(
                        "Waiting room not connect", StrLogSource);
                    return;
                }

                Loggers.LogForWorkFlow.debug(
                    "Send parameter to waiting room...", StrLogSource);

                // Convert.ToInt32 gives 0 for null and throws on a non-numeric value. The catch
                // below logs such a failure and nothing is sent.
                int patientNumber =
                    Convert.ToInt32(ConfigManager.WaitingRoomConf["WaitingRoom_PatientNumber"]);
                var sortField = ConfigManager.WaitingRoomConf["WaitingRoom_SortField"];
                bool bShowInProgressStudy = (ConfigManager.WaitingRoomConf["WaitingRoom_Show_InProgressStudy"]).Ex_IsYes();

                List<BELROREL_WORK> sendWorklist = works.Where
                                               (w => w.StudyStatus == "SCHEDULED" || bShowInProgressStudy && w.StudyStatus == "IN PROGRESS").ToList();

                var reverser = new Reverser<BELROREL_WORK>(typeof (BELROREL_WORK),
                    sortField,
                    ReverserInfo.Direction.Ascending);
                sendWorklist.Sort(reverser);

                // Example: a limit of 5 with 3 qualifying works gives cells numbered 1, 2 and 3. A
                // limit of 2 gives the first two works after sorting, and 0 sends an empty list. A
                // negative limit makes Enumerable.Range throw, and the catch logs it.
                IEnumerable<BELROREL_WAITINGROOM_PARAMETER_CELL> cReadyNumbers =
                    Enumerable.Range(0, Math.Min(
                        patientNumber, sendWorklist.Count)).Select(i =>
                            new BELROREL_WAITINGROOM_PARAMETER_CELL
                                {
                                        Order = (i + 1).ToString(),
                                        PID = sendWorklist[i].PatientID,
                                        PatientName =
                                            sendWorklist[i].PatientName,
                                        Sex = sendWorklist[i].PatientSex,
                                        BirthDate =
                                            sendWorklist[i].PatientDOB,
                                        Age = sendWorklist[i].PatientAge,
                                        StudyDescription =
                                            sendWorklist[i].StudyDescription,
                                        StudyStatus =
                                            sendWorklist[i].StudyStatus
                                });

                BELROREL_WAITINGROOM_PARAMETER parameter =
                    new BELROREL_WAITINGROOM_PARAMETER
                        {
                            ParameterList = cReadyNumbers.ToList()
                        };
                DROCServiceProxy.Instance.SendParameter(
                    ModuleType.ReviewStation,
                    MessageType.ABGR, parameter);

                Loggers.LogForWorkFlow.debug(
                    "Send parameter to waiting room done", StrLogSource);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), StrLogSource);
            }
        }

        /// <summary>
        /// Previews for one local study. Throws unless exactly one work is selected and it has
        /// views. Images with missing files are skipped. ACCEPT images are marked frozen, REJECT
        /// images rejected, and any other status gets neither mark.
        /// </summary>
        public List<ImageViewerProcess> GetPreviewsOfLocal(
            IList<BELROREL_WORK> selectedWorks)
        {
            if (selectedWorks.Count != 1)
            {
                throw new NoPreviewException();
            }
            List<BELROREL_VIEW> views =
                m_ViewProxy.LoadViewImageByWork(selectedWorks[0].StudyID);
            if (views == null || views.Count == 0)
            {
                throw new NoPreviewException();
            }

            List<ImageViewerProcess> images = new List<ImageViewerProcess>();
            foreach (BELROREL_VIEW viewItem in views)
            {
                if (viewItem.LocalImageList == null
                    || viewItem.LocalImageList.Count == 0)
                {
                    continue;
                }

                foreach (BELROREL_LOCAL_IMAGE imageItem in viewItem.LocalImageList)
                {
                    if (!File.Exists(imageItem.ImageFileName))
                    {
                        continue;
                    }

                    string iconFile = CommonMethods.Instance.GetIcon(
                        imageItem.ImageFileName, true);
                    ImageViewerProcess image = new ImageViewerProcess();
                    image.LoadImage(iconFile);
                    switch (imageItem.ImageStatus)
                    {
                        case "ACCEPT":
                            image.IsFreeze = true;
                            break;

                        case "REJECT":
                            image.IsReject = true;
                            break;
                    }

                    images.Add(image);
                }
            }

            return images;
        }

        /// <summary>
        /// Stores the works in a field for DoSendImages, which takes no arguments, and runs it
        /// through StartLockAsyncThread with MyPage as owner.
        /// </summary>
        public void SendImages(Control parent, IList<BELROREL_WORK> works)
        {
            if(works.Count == 0)
            {
                throw new NoSelectionException();
            }

            temp_worksForSendImages = works;
            CommonMethods.Instance.StartLockAsyncThread(
                DoSendImages, MyPage, ConfigManager.DROCUMResource["WaitDialog_Lbl_SendImages"], null);
        }

        /// <summary>
        /// Input and node list for the send thread. The works come from SendImages, and
        /// DoSendImages recomputes the nodes on each run.
        /// </summary>
        private IList<BELROREL_WORK> temp_worksForSendImages = null;
        private List<DicomNode> temp_dicomNodesForSendImages = null;
        /// <summary>
        /// Picks the archive nodes, gathers the ACCEPT local images that exist on disk for every
        /// stored work, and sends them to all chosen nodes in one PACS_Send call. When
        /// Exam_AutoSendImageDependsOnOutputNodeSets is yes, DestinationArchiveNodes is used if it
        /// is set. Otherwise, and always when that setting is no, the configured nodes whose
        /// Default is true are used. Errors are logged, not rethrown, and the finally block logs
        /// completion on every path.
        /// </summary>
        private void DoSendImages()
        {
            try
            {
                Loggers.LogForWorkFlow.info("Send images......", StrLogSource);
                if (ConfigManager.WorkFlowConfig
                    ["Exam_AutoSendImageDependsOnOutputNodeSets"].Ex_IsYes())
                {
                    if (WorkFlow.Instance.DestinationArchiveNodes == null)
                    {
                        temp_dicomNodesForSendImages = ConfigManager.GetDicomNodes();
                        // Keeps only nodes whose Default is non-empty and true according to
                        // Ex_IsTrue.
                        temp_dicomNodesForSendImages = temp_dicomNodesForSendImages == null ? null : (
                            from DicomNode dn in temp_dicomNodesForSendImages
                            where !string.IsNullOrEmpty(dn.Default)
                                && dn.Default.Ex_IsTrue()
                            select dn).ToList();
                    }
                    else
                    {
                        temp_dicomNodesForSendImages = WorkFlow.Instance.DestinationArchiveNodes;
                    }
                }
                else
                {
                    temp_dicomNodesForSendImages = ConfigManager.GetDicomNodes();
                    temp_dicomNodesForSendImages = temp_dicomNodesForSendImages == null ? null : (
                        from DicomNode dn in temp_dicomNodesForSendImages
                        where !string.IsNullOrEmpty(dn.Default) && dn.Default.Ex_IsTrue()
                        select dn).ToList();
                }
                Loggers.LogForWorkFlow.info(
                    string.Format("Archive node count: {0}",
                    temp_dicomNodesForSendImages.Count), StrLogSource);
                if (temp_dicomNodesForSendImages != null
                    && temp_dicomNodesForSendImages.Count > 0)
                {
                    List<string> filenames = new List<string>();
                    foreach (BELROREL_WORK work in temp_worksForSendImages)
                    {
                        List<BELROREL_VIEW> views = m_ViewProxy.LoadViewImageByWork(
                            work.StudyID);
                        if (views == null || views.Count == 0)
                        {
                            continue;
                        }

                        foreach (BELROREL_VIEW viewItem in views)
                        {
                            if (viewItem.LocalImageList == null
                                || viewItem.LocalImageList.Count == 0)
                            {
                                continue;
                            }

                            foreach (BELROREL_LOCAL_IMAGE imageItem in viewItem.LocalImageList)
                            {
                                if (File.Exists(imageItem.ImageFileName)
                                    && imageItem.ImageStatus == "ACCEPT")
                                {
                                    filenames.Add(imageItem.ImageFileName);
                                }
                            }
                        }
                    }
                    Loggers.LogForWorkFlow.info(
                        string.Format("Image file count: {0}",
                        filenames.Count), StrLogSource);
                    if (filenames.Count == 0)
                    {
                        Loggers.LogForWorkFlow.error(
                            "Image file does not exist", StrLogSource);
                        // Returns without sending when no ACCEPT file exists. The finally block
                        // still logs completion.
                        return;
                    }

                    // One call covers all chosen nodes and every file of every stored work.
                    m_DicomProxy.PACS_Send(temp_dicomNodesForSendImages, filenames);
                }
                else
                {
                    Loggers.LogForWorkFlow.info(
                        "No archive node selected. Will not send any image",
                        StrLogSource);
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), StrLogSource);
            }
            finally
            {
                Loggers.LogForWorkFlow.info(
                    "Send images done", StrLogSource);
            }
        }

        #endregion
        #region Auxiliary

        /// <summary>
        /// Checks a selection for the exam step and builds its work list. When several works are
        /// selected and at least one has Reserve1 equal to STITCH, a mix of a normal study with a
        /// stitch, QC or dual-energy study is refused. Example: a stitch study plus a normal study
        /// throws NoOnlyOneStitchStudyException, while two stitch studies pass. After that, all
        /// works must belong to one patient and none may be from remote.
        /// </summary>
        private BELROREL_EXAM_PARAMETER GetExamParameter(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks,
            bool bVerifyExist = false)
        {
            if (selectedWorks.Count == 0)
            {
                throw new NoSelectionException();
            }
            //check weather the list contains the stitch study and the normal study 
            if (selectedWorks.Count > 1 && IsExistStitchStudy(selectedWorks))
            {
                bool bIsExistNormal = false;
                bool bIsExistStitch = false;
                foreach (BELROREL_WORK obj in selectedWorks)
                {
                    if (ExamAgent.Instance.IsStitchStudy(obj)
                        || ExamAgent.Instance.IsQCStudy(obj) 
                        || ExamAgent.Instance.IsDualEnergyStudy(obj))
                    {
                        bIsExistStitch = true;              
                    }
                    if (ExamAgent.Instance.IsNormalStudy(obj))
                    {
                        bIsExistNormal = true;             
                    }
                }
                if (bIsExistNormal)
                {
                    if (bIsExistStitch)
                    {
                        throw new NoOnlyOneStitchStudyException();
                    }                                  
                }                
            } 
            if (selectedWorks.Count > 1 && IsExistStitchStudy(selectedWorks))
            {
                Loggers.LogForWorkFlow.info(string.Format(
                    "{0} Stitch Procedure(s) Will Goto Exam",
                    selectedWorks.Count),
                    StrLogSource);
            }

            if (!m_WorkListProxy.IsWorksOfSamePatient(selectedWorks))
            {
                throw new NotOfSamePatientException();
            }

            if (selectedWorks.Any(w => w.Ex_IsFromRemote()))
            {
                throw new ExamRemoteStudyException();
            }

            BELROREL_EXAM_PARAMETER parameter = new BELROREL_EXAM_PARAMETER
            {
                WorkList = new List<BELROREL_WORK>()
            };

            // Shared widening rule: when the setting is yes, the selection is kept. Otherwise one
            // selected work expands to all works of its patient in allWorks, and several selected
            // works stay as chosen.
            if (ConfigManager.SystemConfig["Work_Open_SelectedWorks"]
                    .Ex_IsYes())
            {
                parameter.WorkList.AddRange(selectedWorks);
            }
            else
            {
                parameter.WorkList.AddRange(selectedWorks.Count == 1
                    ? m_WorkListProxy.GetWorksOfSamePatient(selectedWorks[0], allWorks)
                    : selectedWorks);
            }
            // With bVerifyExist, each work missing from the local database, meaning an empty
            // StudyID or no row for it, is added with its WorkRef before the parameter is
            // returned.
            if (bVerifyExist)
            {
                foreach (BELROREL_WORK eWork in parameter.WorkList)
                {
                    if (string.IsNullOrEmpty(eWork.StudyID)
                        || m_WorkListProxy.GetWork(eWork.StudyID) == null)
                    {
                        m_WorkListProxy.AddWorklistToLocalDB(eWork, eWork.WorkRef);
                    }
                }
            }

            return parameter;
        }

        /// <summary>
        /// Tests Reserve1 only, after trimming and upper-casing, so a value of stitch with
        /// surrounding spaces also counts.
        /// </summary>
        public bool IsExistStitchStudy(IList<BELROREL_WORK> selectedWorks)
        {
            return selectedWorks.Any(work =>
                work.Reserve1.ToUpperInvariant().Trim() == "STITCH");
        }

        /// <summary>
        /// Worklist variant with the same patient and remote checks but no stitch mix check. The
        /// works are written to the local database, then the UI callback receives them, then each
        /// gets an MPPS call if that check passes. A failed check is only logged, and the parameter
        /// is still returned.
        /// </summary>
        private BELROREL_EXAM_PARAMETER GetExamParameterForWorklist(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks,
            Action<IList<BELROREL_WORK>> updateUI)
        {
            if (selectedWorks.Count == 0)
            {
                throw new NoSelectionException();
            }
            if (!m_WorkListProxy.IsWorksOfSamePatient(selectedWorks))
            {
                throw new NotOfSamePatientException();
            }
            if (selectedWorks.Any(w => w.Ex_IsFromRemote()))
            {
                throw new ExamRemoteStudyException();
            }

            BELROREL_EXAM_PARAMETER parameter = new BELROREL_EXAM_PARAMETER
            {
                WorkList = new List<BELROREL_WORK>()
            };
            if (ConfigManager.SystemConfig["Work_Open_SelectedWorks"]
                .Ex_IsYes())
            {
                parameter.WorkList.AddRange(selectedWorks);
            }
            else
            {
                parameter.WorkList.AddRange(selectedWorks.Count == 1
                                                ? m_WorkListProxy.GetWorksOfSamePatient(
                                                    selectedWorks[0], allWorks)
                                                : selectedWorks);
            }
            m_WorkListProxy.AddWorklistToLocalDB(parameter.WorkList);
            if (updateUI != null)
            {
                updateUI(parameter.WorkList);
            }

            if (CustomDogCheck.Instance.VerifyMPPS(false))
            {
                parameter.WorkList.ForEach(
                    w => m_DicomProxy.MPPSStudy(w, null));
            }
            else
            {
                Loggers.LogForWorkFlow.error(
                    "MPPSStudy: Dog is invalid", StrLogSource);
            }

            return parameter;
        }

        /// <summary>
        /// Collects the files for each work. WorkList keeps only the works that yielded files, and
        /// ImageFileList holds all files in work order. Example: work A with two files and work B
        /// with none gives WorkList [A] and two files. Returns null rather than throwing when there
        /// are no works or no files, so callers test for null.
        /// </summary>
        private BELROREL_OUTPUT_PARAMETER GetOutputParameter(
            IList<BELROREL_WORK> works, bool bOnlyAccepted)
        {
            if (works == null || !works.Any())
            {
                return null;
            }

            var array = works.Select(
                w => new
                    {
                        ImageFiles = GetImageFilesFromWork(w, bOnlyAccepted),
                        Work = w
                    }).ToList();

            BELROREL_OUTPUT_PARAMETER opt = new BELROREL_OUTPUT_PARAMETER
                {
                    WorkList = array.Where(
                        t => t.ImageFiles.Count > 0)
                        .Select(t => t.Work).ToList(),
                    ImageFileList = array.SelectMany(t => t.ImageFiles, (t, f) => f)
                        .ToList()
                };

            return opt.ImageFileList.Count == 0 ? null : opt;
        }

        /// <summary>
        /// Like the two-argument overload, but applies the widening rule and throws
        /// NoSelectionException or NoImageAvailableException instead of returning null.
        /// </summary>
        private BELROREL_OUTPUT_PARAMETER GetOutputParameter(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks,
            bool bOnlyAccepted)
        {
            if (selectedWorks == null || selectedWorks.Count == 0)
            {
                throw new NoSelectionException();
            }

            BELROREL_OUTPUT_PARAMETER parameter = new BELROREL_OUTPUT_PARAMETER
            {
                WorkList = new List<BELROREL_WORK>(),
                ImageFileList = new List<string>()
            };
            IList<BELROREL_WORK> works;
            if (ConfigManager.SystemConfig["Work_Open_SelectedWorks"]
                .Ex_IsYes())
            {
                works = selectedWorks;
            }
            else
            {
                works = selectedWorks.Count == 1
                    ? m_WorkListProxy.GetWorksOfSamePatient(selectedWorks[0], allWorks).ToList()
                    : selectedWorks;
            }

            var array = works
                .Select(w => new { Filenames = GetImageFilesFromWork(w, bOnlyAccepted), Work = w })
                .ToList();

            parameter.WorkList.AddRange(array.Where(
                t => t.Filenames.Count > 0).Select(t => t.Work));
            parameter.ImageFileList.AddRange(array.SelectMany(
                t => t.Filenames, (t, f) => f));

            if (parameter.ImageFileList.Count == 0)
            {
                throw new NoImageAvailableException();
            }

            return parameter;
        }

        /// <summary>
        /// Same as the three-argument overload, but each work's files come from DicomProxy by study
        /// ID, so no status or on-disk filter is applied here.
        /// </summary>
        private BELROREL_OUTPUT_PARAMETER PACS_GetOutputParameter(
            IList<BELROREL_WORK> selectedWorks, IEnumerable<BELROREL_WORK> allWorks)
        {
            if (selectedWorks == null || selectedWorks.Count == 0)
            {
                throw new NoSelectionException();
            }

            BELROREL_OUTPUT_PARAMETER parameter = new BELROREL_OUTPUT_PARAMETER
                {
                    WorkList = new List<BELROREL_WORK>(),
                    ImageFileList = new List<string>()
                };
            IList<BELROREL_WORK> works;
            if (ConfigManager.SystemConfig["Work_Open_SelectedWorks"]
                .Ex_IsYes())
            {
                works = selectedWorks;
            }
            else
            {
                works = selectedWorks.Count == 1
                    ? m_WorkListProxy.GetWorksOfSamePatient(
                        selectedWorks[0], allWorks).ToList()
                    : selectedWorks;
            }
            var array =
                works.Select(w => new
                    {
                        Filenames = PACS_GetComletedImageFiles(w),
                        Work = w
                    }).ToList();

            parameter.WorkList.AddRange(array.Where(t => t.Filenames.Count > 0).Select(t => t.Work));
            parameter.ImageFileList.AddRange(array.SelectMany(t => t.Filenames, (t, f) => f));

            if (parameter.ImageFileList.Count == 0)
            {
                throw new NoImageAvailableException();
            }

            return parameter;
        }

        /// <summary>
        /// Flattens the images of all the study's views, skipping views without an image list and
        /// null entries, and optionally keeps only ACCEPT images. It then keeps the file names that
        /// exist on disk. The query is lazy, so the File.Exists checks run when ToList is reached.
        /// </summary>
        private List<string> GetImageFilesFromWork(BELROREL_WORK work, bool bOnlyAccepted)
        {
            Loggers.LogForWorkFlow.debug(string.Format(
                "LoadViewImageByWork -> DB: {0}", work.StudyID), StrLogSource);
            List<BELROREL_VIEW> views = m_ViewProxy.LoadViewImageByWork(work.StudyID);

            IEnumerable<BELROREL_LOCAL_IMAGE> images =
                         from localImageList in views.Select(view => view.LocalImageList)
                         where localImageList != null && localImageList.Count != 0
                         from localImage in localImageList
                         where localImage != null
                         select localImage;
            if (bOnlyAccepted)
            {
                images = from image in images
                         where image.ImageStatus == "ACCEPT"
                         select image;
            }

            return images.Select(i => i.ImageFileName).Where(File.Exists).ToList();
        }

        /// <summary>
        /// Returns DicomProxy's file list for the work's StudyID unchanged. GotoReport and
        /// PACS_GetOutputParameter treat a count of zero as no images.
        /// </summary>
        private List<string> PACS_GetComletedImageFiles(BELROREL_WORK work)
        {
            Loggers.LogForWorkFlow.info(string.Format(
                "GetFileNameByStudyInstanceUID -> PPACS: {0}",
                work.StudyInstanceUID), StrLogSource);
            return m_DicomProxy.PACS_GetFileNameByStudyID(work.StudyID);
        }

        /// <summary>
        /// Turns a work property into sub-item text. Null and DateTime.MinValue become an empty
        /// string (the sub-item list drops null texts, which would shift the later columns). For
        /// DateTime values the result depends on flag_datetime: in a row with a study date and
        /// then a study time, the first shows as "01/02/2020" and the second as the full date and
        /// time.
        /// </summary>
        private static string ConvertObjectToString(object info)
        {
            if (info == null)
            {
                return string.Empty;
            }
            else if (info is DateTime)
            {
                if (flag_datetime > 0)
                {
                    if ((DateTime)info == DateTime.MinValue)
                    {

                        return "";
                    }
                    else
                    {
                        DateTime tempdt = (DateTime)info;
                        return tempdt.ToString();
                    }

                }
                else
                {
                    // Only the first DateTime of a row increments the counter. Later ones take the
                    // branch above, so a third date column also shows full date and time. A
                    // MinValue in the first slot still uses up that first position.
                    flag_datetime = flag_datetime + 1;

                    if ((DateTime)info == DateTime.MinValue)
                    {
                        return "";
                    }
                    else
                    {
                        return ((DateTime)info).ToShortDateString();
                    }
                }
            }
            else
            {
                // Other values use their own ToString, so an enum shows its name and a number is
                // formatted in the current culture.
                return info.ToString();
            }
        }

        #endregion
    }
}
