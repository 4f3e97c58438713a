/*
 * Records audit events for study, image, patient and user actions through the static AuditProxy,
 * behind one lazily created shared instance. Initialize hands AuditProxy a delegate that returns
 * the logged-on user name, and SwitchLogonUser replaces that delegate and records the switch. Each
 * recording method first writes an info line to the audit-agent log naming the object identifier.
 * It then passes an action, object type, identifier, result and optional comment to
 * AuditProxy.Insert or AuditProxy.Add, and Commit forwards to AuditProxy.Commit. Every public
 * method catches all exceptions and writes them to the exception log, so a failing audit call
 * never reaches the caller.
 */
using System;
using Belrorel.Audit;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.HardWare;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MiniControl;
using ImageProc;
using PureMVC.Interfaces;

namespace Belrorel.Library.MVC
{
    public class AuditAgent
    {
        /// <summary>
        /// Source tag passed with every log line written here, both info and exception entries.
        /// </summary>
        private const string strLogSource = "AuditAgent";
        /// <summary>
        /// Guards the lazy creation of _instance and is shared by all threads.
        /// </summary>
        private static readonly object lockObj = new object();
        private static AuditAgent _instance;
        /// <summary>
        /// Takes the lock on every read, not only the first, so two threads racing on first access
        /// still get one AuditAgent. The instance is never replaced or cleared. The class declares
        /// no constructor, so the implicit public one still lets other code create separate
        /// instances with new.
        /// </summary>
        public static AuditAgent Instance
        {
            get
            {
                lock (lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new AuditAgent();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Gives AuditProxy a delegate that returns the userName captured here. The parameter is
        /// never reassigned, so the delegate keeps returning this name until Initialize or
        /// SwitchLogonUser passes a new one. Unlike SwitchLogonUser, no audit record is written.
        /// The info line is logged before the call, so it appears even when initialization throws.
        /// </summary>
        public void Initialize(string userName)
        {
            try
            {
                Loggers.LogForAuditAgent.info("Initialize AuditProxy", strLogSource);
                AuditProxy.Initialize(() => userName);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Re-initializes before inserting, so the Create/User record is inserted after AuditProxy
        /// already holds the new user's delegate. The new name is both the object identifier and
        /// part of the comment; for "userB" the comment reads "Switched logon User to: userB". If
        /// Initialize throws, Insert is skipped and only the exception log shows it.
        /// </summary>
        public void SwitchLogonUser(string userName)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("Switched logon User to: {0}", userName), strLogSource);
                AuditProxy.Initialize(() => userName);
                AuditProxy.Insert(AuditAction.Create, AuditObjectType.User, userName, AuditResult.Successful, string.Format("Switched logon User to: {0}", userName));
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Forwards to AuditProxy.Commit. No method of this class calls it, so callers decide when
        /// it runs, and AuditProxy decides what it acts on.
        /// </summary>
        public void Commit()
        {
            try
            {
                AuditProxy.Commit();
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Logs the identifier as a StudyInstanceUID and inserts an Import/Study/Successful record;
        /// comment defaults to null and is passed on unchanged. The other study, image and patient
        /// methods follow the same two steps. They differ only in action, object type, result and
        /// log label, and in two cases they call Add instead of Insert.
        /// </summary>
        public void ImportStudySuccessful(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("ImportStudySuccessful: StudyInstanceUID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Import, AuditObjectType.Study, objectId, AuditResult.Successful, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Same as ImportStudySuccessful but with AuditResult.Failed; the log line is still written
        /// at info level, not as an error.
        /// </summary>
        public void ImportStudyFailed(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("ImportStudyFailed: StudyInstanceUID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Import, AuditObjectType.Study, objectId, AuditResult.Failed, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Uses AuditProxy.Add rather than Insert, as only this method and DeleteStudySuccessful
        /// do; how the two calls differ is decided inside AuditProxy.
        /// </summary>
        public void ImportImageSuccessful(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("ImportImageSuccessful: PrimarySopUID({0})", objectId), strLogSource);
                AuditProxy.Add(AuditAction.Import, AuditObjectType.Image, objectId, AuditResult.Successful, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Export counterpart of ImportStudySuccessful: Export/Study/Successful through Insert.
        /// </summary>
        public void ExportStudySuccessful(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("ExportStudySuccessful: StudyInstanceUID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Export, AuditObjectType.Study, objectId, AuditResult.Successful, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Export/Study/Failed through Insert, logged at info level like the successful case.
        /// </summary>
        public void ExportStudyFailed(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("ExportStudyFailed: StudyInstanceUID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Export, AuditObjectType.Study, objectId, AuditResult.Failed, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Records an image export through Insert, unlike ImportImageSuccessful, which uses Add;
        /// the identifier is logged as a PrimarySopUID.
        /// </summary>
        public void ExportImageSuccessful(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("ExportImageSuccessful: PrimarySopUID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Export, AuditObjectType.Image, objectId, AuditResult.Successful, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Print/Study/Successful, with objectId logged as a StudyInstanceUID.
        /// </summary>
        public void PrintStudySuccessful(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("PrintStudySuccessful: StudyInstanceUID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Print, AuditObjectType.Study, objectId, AuditResult.Successful, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Print/Study/Failed through Insert; a caller that wants the reason in the audit trail
        /// passes it as comment.
        /// </summary>
        public void PrintStudyFailed(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("PrintStudyFailed: StudyInstanceUID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Print, AuditObjectType.Study, objectId, AuditResult.Failed, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Delete/Study/Successful goes through AuditProxy.Add, the only study action here that
        /// does.
        /// </summary>
        public void DeleteStudySuccessful(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("DeleteStudySuccessful: StudyInstanceUID({0})", objectId), strLogSource);
                AuditProxy.Add(AuditAction.Delete, AuditObjectType.Study, objectId, AuditResult.Successful, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Acquire/Image/Successful, logged against the image's PrimarySopUID.
        /// </summary>
        public void AcquisitionImageSuccessful(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("AcquisitionImageSuccessful: PrimarySopUID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Acquire, AuditObjectType.Image, objectId, AuditResult.Successful, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Modify/Patient/Successful; patient events log the identifier as a PID.
        /// </summary>
        public void EditPatientSuccessful(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("EditPatientSuccessful: PID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Modify, AuditObjectType.Patient, objectId, AuditResult.Successful, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Modify/Patient/Failed, with the same identifier and flow as EditPatientSuccessful.
        /// </summary>
        public void EditPatientFailed(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("EditPatientFailed: PID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Modify, AuditObjectType.Patient, objectId, AuditResult.Failed, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Adding a patient records AuditAction.Create on AuditObjectType.Patient, the same action
        /// SwitchLogonUser records for a User.
        /// </summary>
        public void AddPatientSuccessful(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("AddPatientSuccessful: PID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Create, AuditObjectType.Patient, objectId, AuditResult.Successful, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Create/Patient/Failed through Insert.
        /// </summary>
        public void AddPatientFailed(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("AddPatientFailed: PID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Create, AuditObjectType.Patient, objectId, AuditResult.Failed, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Update/Image/Successful, keyed by PrimarySopUID.
        /// </summary>
        public void UpdateImageSuccessful(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("UpdateImageSuccessful: PrimarySopUID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Update, AuditObjectType.Image, objectId, AuditResult.Successful, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Save-as records AuditAction.Save on an image through Insert.
        /// </summary>
        public void SaveAsImageSuccessful(string objectId, string comment = null)
        {
            try
            {
                Loggers.LogForAuditAgent.info(string.Format("SaveAsImageSuccessful: PrimarySopUID({0})", objectId), strLogSource);
                AuditProxy.Insert(AuditAction.Save, AuditObjectType.Image, objectId, AuditResult.Successful, comment);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
    }
}
