/*
 * Collects the logic for registering and editing patients on top of worklist, DICOM and view
 * proxies taken from the facade. Registration data comes in as a BELROREL_WORK. One of the
 * GetWorkFrom* methods fills defaults and status fields, and GetProtocolFrom* builds a protocol
 * list from configuration. SaveWorkToDB or NewPatient then clones the work once per protocol group
 * and writes each clone with its views through WorklistProxy.AddWork. Editing finds the stored
 * works of the old patient, overwrites their demographics and writes the work, its WORKREF and the
 * images. Helpers check age strings, typed characters and field lengths, and convert names to and
 * from caret-separated form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrorel.Library.MVC.UI;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.DataModel;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Holds no state besides a log source constant and the three proxy references, which every
    /// instance method shares.
    /// </summary>
    public class PatientAgent
    {
        #region Áç¤p­µ¦X

        /// <summary>
        /// Passed as the source argument to each Loggers call in this class.
        /// </summary>
        const string strLogSource = "PatientAgent";

        /// <summary>
        /// Set once in the constructor and never reassigned; public, so callers can reach the same
        /// proxy instances.
        /// </summary>
        public readonly WorklistProxy m_WorklistProxy;
        public readonly DicomProxy m_DicomProxy;
        public readonly ViewProxy m_ViewProxy;

        public PatientAgent()
        {
            // Each proxy is looked up by its NAME key. The as cast yields null instead of throwing
            // when the lookup returns another type or nothing, and such a null proxy only shows up
            // as a NullReferenceException when a method dereferences it.
            m_WorklistProxy = MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;
            m_DicomProxy = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
            m_ViewProxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
        }

        #endregion

        #region ¥Î¤á·sÃaÅé³Ì­º¹ï¼z

        /// <summary>
        /// Turns an age string into a birth date. The string must be non-empty and pass
        /// CheckPatientAgeFormat, otherwise InvalidAgeFormatException is thrown, and the date
        /// itself comes from WorklistProxy.GetActBirthDate. Example: '30D' passes and is handed on,
        /// while '31D' and '' both throw.
        /// </summary>
        public DateTime GetBirthday(string inputAge)
        {
            if (!String.IsNullOrEmpty(inputAge))
            {
                if (CheckPatientAgeFormat(inputAge))
                {
                    return m_WorklistProxy.GetActBirthDate(inputAge);
                }
                else
                {
                    throw new InvalidAgeFormatException();
                }
            }
            else
            {
                throw new InvalidAgeFormatException();
            }
        }

        /// <summary>
        /// Converts in the opposite direction from GetBirthday, through the static
        /// WorklistProxy.GetActAge that the GetWorkFrom* methods also call directly.
        /// </summary>
        public string GetAgeString(DateTime dob)
        {
            return WorklistProxy.GetActAge(dob);
        }

        /// <summary>
        /// ImageViewer ¥Î
        /// </summary>
        /// <param name="strAge"></param>
        /// <returns></returns>
        static bool CheckPatientAgeFormat(string strAge)
        {
            // The int.TryParse results are not checked. A failed parse leaves age at 0, which the
            // lower bound of 1 rejects, so non-numeric text counts as a bad format: 'xxM' parses
            // to 0 and returns false.
            int age;

            // Suffixes are matched ordinally and so are case-sensitive. '5m' skips the month
            // branch and falls through to the plain-number parse, which fails on the trailing
            // letter and returns false.
            if (strAge.EndsWith("M", StringComparison.Ordinal))
            {
                int.TryParse(strAge.Substring(0, strAge.Length - 1), out age);
                // Months accepted: 1 to 11, so '11M' passes and '12M' returns false.
                if (age < 1 || age > 11)
                {
                    return false;
                }
            }
            else if (strAge.EndsWith("D", StringComparison.Ordinal))
            {
                int.TryParse(strAge.Substring(0, strAge.Length - 1), out age);
                // Days accepted: 1 to 30, so '30D' passes and '31D' does not.
                if (age < 1 || age > 30)
                {
                    return false;
                }
            }
            else
            {
                // Years with a trailing Y and bare numbers share one range of 1 to 150: '45' and
                // '45Y' pass, '151' fails. Any other suffix, such as W, makes the whole string
                // unparsable, so it is rejected.
                if (strAge.EndsWith("Y", StringComparison.Ordinal))
                {
                    int.TryParse(strAge.Substring(0, strAge.Length - 1), out age);
                }
                else
                {
                    int.TryParse(strAge, out age);
                }
                if (age < 1 || age > 150)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks one typed character and the running field length. VerifyInputChar rules on the
        /// character. A length above 62 throws OverLengthException carrying the limit minus the
        /// length, which is minus the excess (65 gives -3). A length of exactly 62 passes.
        /// </summary>
        public void ValidatePatientName(char c, int length)
        {
            VerifyInputChar.ValidateNAMECharacter(c);

            if (length > 62)
            {
                throw new OverLengthException(62 - length);
            }
        }

        /// <summary>
        /// Same shape as ValidatePatientName, with the PID character rule and the same limit of 62.
        /// </summary>
        public void ValidatePatientPID(char c, int length)
        {
            VerifyInputChar.ValidatePIDCharacter(c);

            if (length > 62)
            {
                throw new OverLengthException(62 - length);
            }
        }

        /// <summary>
        /// Accession number variant with a limit of 16, so a length of 18 throws with -2.
        /// </summary>
        public void ValidatePatientACCNumber(char c, int length)
        {
            VerifyInputChar.ValidateACCNUMBERCharacter(c);

            if (length > 16)
            {
                throw new OverLengthException(16 - length);
            }
        }

        /// <summary>
        /// Comments variant with the larger limit of 10238; the exception argument is again the
        /// limit minus the length.
        /// </summary>
        public void ValidatePatientComments(char c, int length)
        {
            VerifyInputChar.ValidateCOMMENTSCharacter(c);

            if (length > 10238)
            {
                throw new OverLengthException(10238 - length);
            }
        }

        /// <summary>
        /// Completes a manually entered work in place: age from the existing DOB, registration
        /// source, status markers, two timestamps and the operator from the logged-in user. Patient
        /// fields stay as entered. The two DateTime.Now reads are separate, so AdmittingTime and
        /// StudyStartDatetime can differ slightly.
        /// </summary>
        public void GetWorkFromInput(BELROREL_WORK work)
        {
            work.PatientAge = WorklistProxy.GetActAge(work.PatientDOB);
            work.RegSource = "L";
            work.StudyStatus = "SCHEDULED";
            work.StudyLock = "UNLOCKED";
            work.AdmittingTime = DateTime.Now;
            work.StudyStartDatetime = DateTime.Now;
            work.Operatename = WorkFlow.Instance.CurrentUser.Userid;
        }

        /// <summary>
        /// Fills an emergency work in place, giving defaults only to empty fields so that typed
        /// values survive. One accession number is drawn up front and reused as the default patient
        /// ID, the name suffix and the accession number, so all three match when all were empty.
        /// Example: prefix PRE and number 1007 give PatientID 1007, PatientName PRE_1007 and
        /// AccessionNum 1007.
        /// </summary>
        public void GetWorkFromEmergency(BELROREL_WORK work)
        {
            string prefix = EmergencySettingsAgent.LoadDefaultPrefix();
            string accesstionNumber = CreateAccessionNum();
            string patientName = string.Format("{0}_{1}", prefix, accesstionNumber);

            if (string.IsNullOrEmpty(work.PatientID))
            {
                work.PatientID = accesstionNumber;
            }
            if (string.IsNullOrEmpty(work.PatientName))
            {
                work.PatientName = patientName;
            }
            if (string.IsNullOrEmpty(work.PatientSex))
            {
                work.PatientSex = "O";
            }
            if (string.IsNullOrEmpty(work.PatientSize))
            {
                work.PatientSize = "MEDIUM";
            }
            // DateTime.MinValue marks an unset birth date. It is replaced by the current time
            // before the age is derived, so a missing DOB yields whatever GetActAge reports for a
            // birth date of now.
            if (work.PatientDOB == DateTime.MinValue)
            {
                work.PatientDOB = DateTime.Now;
            }
            work.PatientAge = WorklistProxy.GetActAge(work.PatientDOB);
            if (string.IsNullOrEmpty(work.AccessionNum))
            {
                work.AccessionNum = accesstionNumber;
            }
            work.RegSource = "L";
            work.StudyStatus = "SCHEDULED";
            work.StudyLock = "UNLOCKED";
            work.AdmittingTime = DateTime.Now;
            work.StudyStartDatetime = DateTime.Now;
            work.Operatename = WorkFlow.Instance.CurrentUser.Userid;

            // Ensures WorkRef is non-null on return, so SaveWorkToDB and NewPatient clone it
            // instead of passing null to AddWork.
            if (work.WorkRef == null)
            {
                work.WorkRef = new BELROREL_WORKREF();
            }
        }

        /// <summary>
        /// Fills a screening work in place using a stored counter from EmergencySettingsAgent. The
        /// counter becomes the default PatientID and name suffix. An empty AccessionNum comes from
        /// a separate CreateAccessionNum call, so it differs from the PatientID. Name and sex
        /// defaults apply only when their config flags are set, and PatientSize and DOB get no
        /// defaults.
        /// </summary>
        public void GetWorkFromScreening(BELROREL_WORK work)
        {
            string prefix = EmergencySettingsAgent.LoadDefaultPrefix();
            // The stored counter must hold an Int32 string. Convert.ToInt32 at the end throws
            // FormatException otherwise, after the work has been filled but before the counter is
            // saved.
            string accesstionNumber = EmergencySettingsAgent.LoadCurrentNumber();
            string patientName = string.Format("{0}_{1}", prefix, accesstionNumber);

            if (string.IsNullOrEmpty(work.PatientID))
            {
                // A format string with a single placeholder just copies the counter text.
                work.PatientID = string.Format("{0}", accesstionNumber);
            }
            if (string.IsNullOrEmpty(work.PatientName) && ConfigManager.WorkFlowConfig["ScreeningWorkflow_PN_AsDefaultWhenEmpty"].Ex_IsYes())
            {
                work.PatientName = patientName;
            }
            if (string.IsNullOrEmpty(work.PatientSex) && ConfigManager.WorkFlowConfig["ScreeningWorkflow_PSEX_AsO"].Ex_IsYes())
            {
                work.PatientSex = "O";
            }
            // Unlike the emergency path, DOB is not defaulted, so the age comes from whatever DOB
            // the work holds, including DateTime.MinValue.
            work.PatientAge = WorklistProxy.GetActAge(work.PatientDOB);
            if (string.IsNullOrEmpty(work.AccessionNum))
            {
                work.AccessionNum = CreateAccessionNum();
            }
            work.RegSource = "L";
            work.StudyStatus = "SCHEDULED";
            work.StudyLock = "UNLOCKED";
            work.AdmittingTime = DateTime.Now;
            work.StudyStartDatetime = DateTime.Now;
            work.Operatename = WorkFlow.Instance.CurrentUser.Userid;

            if (work.WorkRef == null)
            {
                work.WorkRef = new BELROREL_WORKREF();
            }

            // Advances the counter only after the work is filled, and Commit persists it: a stored
            // 41 gives PatientID 41 and saves 42. Each call uses up one number, even when the
            // PatientID was already set.
            EmergencySettingsAgent.SaveCurrentNumber(string.Format("{0}", Convert.ToInt32(accesstionNumber) + 1));
            EmergencySettingsAgent.Commit();
        }

        /// <summary>
        /// Fills an imported work the same way as GetWorkFromEmergency, apart from the handling of
        /// an unset DOB below.
        /// </summary>
        public void GetWorkFromImport(BELROREL_WORK work)
        {
            string prefix = EmergencySettingsAgent.LoadDefaultPrefix();
            string accesstionNumber = CreateAccessionNum();
            string patientName = string.Format("{0}_{1}", prefix, accesstionNumber);

            if (string.IsNullOrEmpty(work.PatientID))
            {
                work.PatientID = accesstionNumber;
            }
            if (string.IsNullOrEmpty(work.PatientName))
            {
                work.PatientName = patientName;
            }
            if (string.IsNullOrEmpty(work.PatientSex))
            {
                work.PatientSex = "O";
            }
            if (string.IsNullOrEmpty(work.PatientSize))
            {
                work.PatientSize = "MEDIUM";
            }
            // Only a real DOB refreshes the age. With DateTime.MinValue the DOB stays unset and
            // the imported PatientAge is kept as supplied.
            if (work.PatientDOB != DateTime.MinValue)
            {
                work.PatientAge = WorklistProxy.GetActAge(work.PatientDOB);
            }
            if (string.IsNullOrEmpty(work.AccessionNum))
            {
                work.AccessionNum = accesstionNumber;
            }
            work.RegSource = "L";
            work.StudyStatus = "SCHEDULED";
            work.StudyLock = "UNLOCKED";
            work.AdmittingTime = DateTime.Now;
            work.StudyStartDatetime = DateTime.Now;
            work.Operatename = WorkFlow.Instance.CurrentUser.Userid;

            if (work.WorkRef == null)
            {
                work.WorkRef = new BELROREL_WORKREF();
            }
        }

        /// <summary>
        /// Builds the protocol list for emergency registration from AutoRegistConf. In procedure
        /// mode each configured procedure code is paired with a group of view IDs; in view mode
        /// each configured view becomes its own entry. Returns null when a required setting is
        /// empty, and a possibly empty list when the settings name no procedure or view that
        /// resolves, so callers must handle both.
        /// </summary>
        public List<BELROREL_PROTOCOL_INFO> GetProtocolFromEmergency()
        {
            var protocolList = new List<BELROREL_PROTOCOL_INFO>();
            var config = ConfigManager.AutoRegistConf;
            if (ProtocolOperation.IsProcedureMode)
            {
                #region Procedure
                // Comma-separated procedure codes, for example 'P1,P2'.
                string strProcedureCode = config["DefaultProcedureCode"];
                if (string.IsNullOrEmpty(strProcedureCode))
                {
                    Loggers.LogForWorkFlow.error(String.Format("Emergency default procedure code is empty: {0}", strProcedureCode), strLogSource);
                    return null;
                }
                // Codes are not trimmed, so 'P1, P2' passes ' P2' to the procedure lookup.
                string[] proceCodes = strProcedureCode.Split(',');
                if (proceCodes.Length == 0)
                {
                    Loggers.LogForWorkFlow.error(String.Format("Emergency default procedure code is invalid: {0}", strProcedureCode), strLogSource);
                    return null;
                }
                // Semicolon-separated groups of comma-separated view IDs, matched to the codes by
                // position. Codes 'P1,P2' with views 'V1,V2;V3' give P1 the views V1 and V2, and
                // P2 the view V3.
                string strViewId = config["DefaultViewOfDefaultProcedureCode"];
                if (string.IsNullOrEmpty(strViewId))
                {
                    Loggers.LogForWorkFlow.error(String.Format("Emergency default view of default procedure is empty: {0}", strViewId), strLogSource);
                    return null;
                }
                string[] viewArray = strViewId.Split(';');
                if (viewArray.Length == 0)
                {
                    Loggers.LogForWorkFlow.error(String.Format("Emergency default view of default procedure is invalid: {0}", strViewId), strLogSource);
                    return null;
                }
                // The index i addresses both arrays, so the view setting needs at least as many
                // groups as there are codes; a shorter one makes viewArray[i] throw
                // IndexOutOfRangeException. A skipped unknown procedure still uses up its view
                // group, which keeps later pairs aligned.
                for (int i = 0; i < proceCodes.Length; i++)
                {
                    Procedure procedure = ConfigManager.Procedure[proceCodes[i]];
                    if (procedure == null)
                    {
                        Loggers.LogForWorkFlow.error(String.Format("Emergency procedure is not exist or disable: {0}", proceCodes[i]), strLogSource);
                        continue;
                    }

                    string[] ids = viewArray[i].Split(',');
                    if (ids.Length > 0)
                    {
                        // One GUID per procedure, so every view entry of this procedure carries
                        // the same Guid value.
                        string guid = ProtocolOperation.GetGuidOfProtocol();
                        // View IDs that ConfigManager.View does not resolve are dropped by the
                        // where clause without a log entry, unlike unknown procedures. AddRange
                        // runs the query at once, so it captures the guid and procedure of the
                        // current iteration.
                        protocolList.AddRange(from viewId in ids
                                              select ConfigManager.View[viewId]
                                                  into x
                                                  where x != null
                                                  select new BELROREL_PROTOCOL_INFO()
                                                  {
                                                      Guid = guid,
                                                      ProcedureInfo = new NameDescription()
                                                      {
                                                          strDescription = procedure.ProcedureDescription,
                                                          strName = procedure.ProcedureName,
                                                          strOtherName = procedure.ProcedureOtherName,
                                                          strProcedureCode = procedure.ProcedureCode,
                                                          strProcedureType = procedure.ProcedureType
                                                      },
                                                      ViewInfo = x
                                                  });
                    }
                }
                #endregion
            }
            else
            {
                #region View
                // View mode reads only comma-separated view IDs; the entries carry no procedure
                // information.
                string strProtocolValue = config["DefaultView"];
                if (string.IsNullOrEmpty(strProtocolValue))
                {
                    Loggers.LogForWorkFlow.error(String.Format("Emergency default view is empty: {0}", strProtocolValue), strLogSource);
                    return null;
                }
                string[] viewIDCodes = strProtocolValue.Split(',');
                if (viewIDCodes.Length == 0)
                {
                    Loggers.LogForWorkFlow.error(String.Format("Emergency default view is invalid: {0}", strProtocolValue), strLogSource);
                    return null;
                }
                foreach (var id in viewIDCodes)
                {
                    var view = ConfigManager.View[id];
                    if (view == null)
                    {
                        Loggers.LogForWorkFlow.error(String.Format("Emergency view is not exist or disable: {0}", id), strLogSource);
                        continue;
                    }

                    // Each view gets its own GUID here, whereas in procedure mode the views of one
                    // procedure share one.
                    string guid = ProtocolOperation.GetGuidOfProtocol();
                    var item = new BELROREL_PROTOCOL_INFO()
                    {
                        Guid = guid,
                        ViewInfo = view
                    };
                    protocolList.Add(item);
                }
                #endregion
            }
            return protocolList;
        }

        /// <summary>
        /// Builds protocol entries for an imported study from a comma-separated procedure code
        /// string, taking each procedure's views from its configured viewSets. Only procedure mode
        /// produces entries; in view mode the list comes back empty rather than null. Null is
        /// returned only for an empty code string.
        /// </summary>
        public List<BELROREL_PROTOCOL_INFO> GetProtocolFromImport(string procedureCode)
        {
            var protocolList = new List<BELROREL_PROTOCOL_INFO>();
            if (ProtocolOperation.IsProcedureMode)
            {
                #region Procedure
                if (string.IsNullOrEmpty(procedureCode))
                {
                    Loggers.LogForWorkFlow.error(String.Format("Import procedure code is empty: {0}", procedureCode), strLogSource);
                    return null;
                }
                string[] proceCodes = procedureCode.Split(',');
                if (proceCodes.Length == 0)
                {
                    Loggers.LogForWorkFlow.error(String.Format("Import procedure code is invalid: {0}", procedureCode), strLogSource);
                    return null;
                }
                foreach (var p in proceCodes)
                {
                    Procedure procedure = ConfigManager.Procedure[p];
                    if (procedure == null)
                    {
                        Loggers.LogForWorkFlow.error(String.Format("Import procedure is not exist or disable: {0}", p), strLogSource);
                        continue;
                    }
                    // A procedure without child views adds nothing, and child views whose Text
                    // does not resolve are dropped by the where clause.
                    if (procedure.viewSets.ChildViews.Length > 0)
                    {
                        // As in the emergency path, all views of one procedure share a single
                        // GUID.
                        string guid = ProtocolOperation.GetGuidOfProtocol();
                        protocolList.AddRange(from cv in procedure.viewSets.ChildViews
                                              select ConfigManager.View[cv.Text]
                                                  into x
                                                  where x != null
                                                  select new BELROREL_PROTOCOL_INFO()
                                                  {
                                                      Guid = guid,
                                                      ProcedureInfo = new NameDescription()
                                                      {
                                                          strDescription = procedure.ProcedureDescription,
                                                          strName = procedure.ProcedureName,
                                                          strOtherName = procedure.ProcedureOtherName,
                                                          strProcedureCode = procedure.ProcedureCode,
                                                          strProcedureType = procedure.ProcedureType
                                                      },
                                                      ViewInfo = x
                                                  });
                    }
                }
                #endregion
            }
            return protocolList;
        }

        /// <summary>
        /// Applies edited demographics to every stored work of the patient, matched exactly on the
        /// old ID and name. PIDExistException is passed on to the caller. Any other exception is
        /// logged, audited as failed and swallowed, so works updated before the failure stay
        /// updated and the method returns normally.
        /// </summary>
        public void EditPatientInfo(BELROREL_WORK oldWork, BELROREL_WORK newWork)
        {
            try
            {
                // The system log entry records the old and new name and ID before anything is
                // changed.
                BusinessLogic.WriteSysLog(
                    BusinessLogic.GetSysLog("04050004", "Edit Patient",
                                            String.Format("Edit Patient: Old PatientName({0}), Old PatientID({1}), New PatientName({2}), New PatientID({3})",
                                                    oldWork.PatientName, oldWork.PatientID, newWork.PatientName, newWork.PatientID), null, null, null));

                Loggers.LogForWorkFlow.info("Edit Patient...", strLogSource);
                Loggers.LogForWorkFlow.info(String.Format("Old PatientID({0}), Old PatientName({1}), PatientID({2}), PatientName({3})",
                                                    oldWork.PatientID, oldWork.PatientName, newWork.PatientID, newWork.PatientName), strLogSource);

                #region new code
                Loggers.LogForWorkFlow.debug("GetLocalWorks -> DB", strLogSource);
                // IsPreciseQuery is set here, whereas EditPatient leaves it at its default for the
                // same kind of lookup.
                BELROREL_WORKLIST_QUERY_CRITERIA query = new BELROREL_WORKLIST_QUERY_CRITERIA() { PatientID = oldWork.PatientID, PatientName = oldWork.PatientName, IsPreciseQuery = true };
                List<BELROREL_WORK> works = m_WorklistProxy.GetLocalWorks(query);

                Loggers.LogForWorkFlow.debug(string.Format("Study count: {0}", works.Count), strLogSource);

                if (works.Count > 0)
                {
                    // With the flag set, every matched work takes the new accession number;
                    // otherwise only the work whose StudyID equals oldWork.StudyID does. Example
                    // with two studies and the flag off, editing study A: A gets the new number
                    // and B keeps its own.
                    bool isUpdateAllWorkAccessionNum = ConfigManager.WorkFlowConfig["EditPatient_AccessionNum_UpdateToSamePatientStudies"].Ex_IsYes();
                    foreach (var w in works)
                    {
                        m_WorklistProxy.RemoveIdentityString(w);
                        #region Edit Attribute Item

                        w.PatientName = newWork.PatientName;
                        if (isUpdateAllWorkAccessionNum || w.StudyID.Equals(oldWork.StudyID))
                        {
                            w.AccessionNum = newWork.AccessionNum;
                            Loggers.LogForWorkFlow.debug(string.Format("New Accession Num: {0}", w.AccessionNum), strLogSource);
                        }
                        w.PatientSex = newWork.PatientSex;
                        w.PatientSize = newWork.PatientSize;
                        w.PatientDOB = newWork.PatientDOB;
                        // The age is always recomputed from the new DOB here, whereas EditPatient
                        // keeps the old age when newWork.PatientAge is 'NA'.
                        w.PatientAge = GetAgeString(newWork.PatientDOB);
                        w.RefPhysician = newWork.RefPhysician;

                        // The reference row is fetched per study. Comments and pregnancy status
                        // are copied only when both it and newWork.WorkRef exist.
                        BELROREL_WORKREF workRef = m_WorklistProxy.GetWorkRef(w.StudyID);
                        if (workRef != null && newWork.WorkRef != null)
                        {
                            workRef.PatientComments = newWork.WorkRef.PatientComments;
                            workRef.PregnancyStatus = newWork.WorkRef.PregnancyStatus;
                            workRef.StudyComments = newWork.WorkRef.StudyComments;
                        }
                        // The new PatientID is set before UpdateWork, so the row is written with
                        // it, and UpdateImage below gets the new ID both on w and as its third
                        // argument.
                        w.PatientID = newWork.PatientID;

                        #endregion

                        Loggers.LogForWorkFlow.info(string.Format("UpdateWork -> DB: StudyID({0})", w.StudyID), strLogSource);
                        m_WorklistProxy.UpdateWork(w);
                        if (workRef != null)
                        {
                            Loggers.LogForWorkFlow.info(string.Format("UpdateWorkRef -> DB: StudyID({0})", workRef.StudyID), strLogSource);
                            m_WorklistProxy.UpdateWorkRef(workRef);
                        }

                        // The conversion from 'U' to empty happens after UpdateWork has already
                        // received 'U'; only the object passed to UpdateImage carries an empty
                        // sex.
                        if (w.PatientSex == "U")
                            w.PatientSex = String.Empty;

                        // An empty WORKREF stands in when none was found, so UpdateImage never
                        // receives null from this method.
                        BusinessLogic.UpdateImage(w, workRef ?? new BELROREL_WORKREF(), newWork.PatientID);
                    }
                }
                #endregion

                // Written after the loop even when no works matched, because an empty result is
                // not treated as an error here.
                AuditAgent.Instance.EditPatientSuccessful(oldWork.PatientID, string.Format("New PID:{0}", newWork.PatientID));
                Loggers.LogForWorkFlow.info("Edit Patient done", strLogSource);
            }
            catch (PIDExistException pidex)
            {
                // The only exception type that leaves this method.
                throw pidex;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                AuditAgent.Instance.EditPatientFailed(oldWork.PatientID);
            }
        }

        /// <summary>
        /// Updates the pregnancy status of the single study in oldWork, plus its patient ID and
        /// images. The WORKREF is read fresh by StudyID, its PregnancyStatus is replaced, and both
        /// the work and the reference row are written back. Exceptions are handled as in
        /// EditPatientInfo.
        /// </summary>
        public void EditPatientPregnancyInfo(BELROREL_WORK oldWork, BELROREL_WORK newWork)
        {
            try
            {
                BusinessLogic.WriteSysLog(
                    BusinessLogic.GetSysLog("04050004", "Edit Patient",
                                            String.Format("Edit Patient: Old PatientName({0}), Old PatientID({1}), New PatientName({2}), New PatientID({3})",
                                                    oldWork.PatientName, oldWork.PatientID, newWork.PatientName, newWork.PatientID), null, null, null));

                Loggers.LogForWorkFlow.info(string.Format("Edit Patient Pregnancy Info: PatientID({0}),PatientName({1})",
                                                          oldWork.PatientID, oldWork.PatientName), strLogSource);

                if (oldWork != null)
                {
                    BELROREL_WORKREF workRef = m_WorklistProxy.GetWorkRef(oldWork.StudyID);
                    if (workRef != null && newWork.WorkRef != null)
                    {
                        workRef.PregnancyStatus = newWork.WorkRef.PregnancyStatus;
                    }

                    // UpdateImage runs before oldWork.PatientID is reassigned, so it sees the old
                    // ID on the work and the new one as its argument; EditPatientInfo reassigns
                    // first.
                    BusinessLogic.UpdateImage(oldWork, workRef ?? new BELROREL_WORKREF(), newWork.PatientID);

                    // The caller's oldWork object is changed in place, and from here on the audit
                    // call below reports the new ID.
                    oldWork.PatientID = newWork.PatientID;

                    // This log reads oldWork.WorkRef and newWork.WorkRef, and logs an empty state
                    // for either one that is null.
                    Loggers.LogForWorkFlow.info(
                                string.Format("UpdateWork -> DB: StudyID({0}), Prenancy State:{1}-->{2}",
                                    oldWork.StudyID,
                                    oldWork.WorkRef == null ? null : oldWork.WorkRef.PregnancyStatus,
                                    newWork.WorkRef == null ? null : newWork.WorkRef.PregnancyStatus), strLogSource);
                        // Only this one study is written; other studies of the same patient keep
                        // their old ID, unlike in EditPatientInfo.
                        m_WorklistProxy.UpdateWork(oldWork);
                        if (workRef != null)
                        {
                            Loggers.LogForWorkFlow.info(string.Format("UpdateWorkRef -> DB: StudyID({0})", workRef.StudyID), strLogSource);
                            m_WorklistProxy.UpdateWorkRef(workRef);
                        }

                        AuditAgent.Instance.EditPatientSuccessful(oldWork.PatientID, string.Format("New Pregnancy State:{0}", newWork.WorkRef == null ? null : newWork.WorkRef.PregnancyStatus));
                }

                Loggers.LogForWorkFlow.info("Edit Patient Pregnancy Info done", strLogSource);
            }
            catch (PIDExistException pidex)
            {
                throw pidex;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                AuditAgent.Instance.EditPatientFailed(oldWork.PatientID);
            }
        }

        /// <summary>
        /// Builds a caret-separated name in first^middle^last order. An empty middle with a last
        /// name first yields first^^last, which the final Replace collapses to first^last.
        /// Examples: ('F','M','L') gives 'F^M^L', ('F','','L') gives 'F^L', ('F','M','') gives
        /// 'F^M' and ('','','L') gives '^L'.
        /// </summary>
        public string AssembleFullPatientName(string firstName, string middleName, string lastName)
        {
            string patientName = firstName;
            if (!string.IsNullOrEmpty(middleName))
            {
                patientName += "^" + middleName;
            }
            if (!string.IsNullOrEmpty(lastName))
            {
                if (string.IsNullOrEmpty(middleName))
                {
                    patientName += "^";
                }
                patientName += "^" + lastName;
            }

            // Replace acts on the whole string, so double carets already inside a part are merged
            // too. If firstName is null and both other parts are empty, patientName is still null
            // and Replace throws NullReferenceException.
            return patientName.Replace("^^", "^");
        }

        /// <summary>
        /// ImageViewer ¥Î
        /// </summary>
        /// <param name="patientName"></param>
        /// <returns></returns>
        public string[] DisassemblePatientName(string patientName)
        {
            // Three slots for first, middle and last name. A name with more than three parts
            // matches no case, so all slots stay null.
            var names = new string[3];
            var arr = patientName.Split("^".ToCharArray());
            switch (arr.Length)
            {
                // A single part counts as a last name when NewPatient_LastName_MustType is set,
                // and as a first name otherwise. An empty input splits into one empty part and
                // lands here.
                case 1:
                    if (ConfigManager.WorkFlowConfig["NewPatient_LastName_MustType"].Ex_IsYes())
                    {
                        names[0] = "";
                        names[1] = "";
                        names[2] = arr[0];
                    }
                    else
                    {
                        names[0] = arr[0];
                        names[1] = "";
                        names[2] = "";
                    }
                    break;
                // Two parts are first and last, matching what AssembleFullPatientName produces for
                // an empty middle: 'F^L' gives F, '' and L.
                case 2:
                    names[0] = arr[0];
                    names[1] = "";
                    names[2] = arr[1];
                    break;
                case 3:
                    names[0] = arr[0];
                    names[1] = arr[1];
                    names[2] = arr[2];
                    break;
            }
            return names;
        }

        /// <summary>
        /// Registers a new patient with one study per protocol group. Each group gets a clone of
        /// regWork with the group's procedure fields, a cloned WORKREF, the group's views and a new
        /// StudyInstanceUID. listWork is created if null and receives only the clones that AddWork
        /// accepted. Any exception is logged, audited as failed and swallowed; studies written
        /// before it stay stored and stay in listWork.
        /// </summary>
        public void SaveWorkToDB(BELROREL_WORK regWork, List<BELROREL_PROTOCOL_INFO> listProtocol, ref List<BELROREL_WORK> listWork)
        {
            try
            {
                BusinessLogic.WriteSysLog(
                    BusinessLogic.GetSysLog("04050003", "New Patient",
                                            String.Format("New Patient: PatientName({0}), PatientID({1})",
                                                    regWork.PatientName, regWork.PatientID), null, null, null));
                Loggers.LogForWorkFlow.info(string.Format("PatientName({0}), PID({1})", regWork.PatientName, regWork.PatientID), strLogSource);

                if (listWork == null)
                {
                    listWork = new List<BELROREL_WORK>();
                }
                List<BELROREL_PROTOCOL_GROUP> listProtocolGroup = ProtocolOperation.GetProtocolGroupList(listProtocol);
                {
                    // The group list is published on WorkFlow.Instance before the emptiness check,
                    // so it is set even when nothing is saved.
                    WorkFlow.Instance.listProtocolGroup_temp = listProtocolGroup;
                    if (listProtocolGroup == null || listProtocolGroup.Count == 0)
                    {
                        // Returning here skips the AddPatientSuccessful audit below, so an empty
                        // protocol list produces neither a success nor a failure audit.
                        return;
                    }

                    foreach (BELROREL_PROTOCOL_GROUP protocolGroup in listProtocolGroup)
                    {
                        // Cloning leaves regWork unchanged, so each group starts from the same
                        // registration data.
                        BELROREL_WORK dbWork = regWork.Clone();
                        if (protocolGroup.ProcedureInfo != null)
                        {
                            dbWork.PerformedProtocolCodeValue = protocolGroup.ProcedureInfo.strProcedureCode;
                            dbWork.PerformedProtocolCodeMeaning = protocolGroup.ProcedureInfo.strName;
                            dbWork.StudyDescription = protocolGroup.ProcedureInfo.strDescription;
                            // Reserve1 takes the procedure type; without procedure information the
                            // clone keeps regWork's Reserve1.
                            dbWork.Reserve1 = protocolGroup.ProcedureInfo.strProcedureType;
                        }
                        BELROREL_WORKREF dbWorkRef = regWork.WorkRef == null ? null : regWork.WorkRef.Clone();

                        // Maps configured view fields to stored view fields: BodyPartExamined
                        // becomes BodyPart and WorkStation becomes Reserve1.
                        List<BELROREL_VIEW> listView = (from v in protocolGroup.ViewInfoList
                                                    select new BELROREL_VIEW
                                                    {
                                                        ViewID = v.ViewID,
                                                        ViewDescription = v.ViewDescription,
                                                        BodyPart = v.BodyPartExamined,
                                                        Reserve1 = v.WorkStation
                                                    }).ToList();
						// A group without views produces no study and uses no UID.
						if (listView.Count > 0)
						{
							string dicomRef = "";
							// DCM_CreateUId fills dicomRef through its ref parameter, so each
							// study gets its own UID.
							m_DicomProxy.DCM_CreateUId(ref dicomRef);
							dbWork.StudyInstanceUID = dicomRef;

							Loggers.LogForWorkFlow.info(
								string.Format(
									"AddWork -> DB: StudyInstanceUID({0}), ProcedureCode({1}), ProcedureName({2})",
									dbWork.StudyInstanceUID,
									dbWork.PerformedProtocolCodeValue,
									dbWork.PerformedProtocolCodeMeaning), strLogSource);

                            // study id always as '' when create a new study
                            dbWork.StudyID = String.Empty;

							// Only accepted studies are returned. A false result is neither logged
							// nor audited, and the loop moves on to the next group.
							if (m_WorklistProxy.AddWork(dbWork, dbWorkRef, listView))
							{
								dbWork.WorkRef = dbWorkRef;
								// 'U' becomes empty only on the returned object; AddWork has
								// already received 'U'.
								if (dbWork.PatientSex == "U")
									dbWork.PatientSex = String.Empty;
								listWork.Add(dbWork);
							}

						}
                    }
                }

                    AuditAgent.Instance.AddPatientSuccessful(regWork.PatientID);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                AuditAgent.Instance.AddPatientFailed(regWork.PatientID);
            }
        }

        /// <summary>
        /// Adds one study that reuses the procedure and views of the exam open in ExamAgent,
        /// instead of a protocol list. The current study's views are copied, except those whose
        /// description contains the current year and those whose ID is BONE or SOFT under
        /// TrimEqualNoCase. Error handling and listWork behave as in the protocol overload.
        /// </summary>
        public void SaveWorkToDB(BELROREL_WORK regWork, ref List<BELROREL_WORK> listWork)
        {
            try
            {
                BusinessLogic.WriteSysLog(
                    BusinessLogic.GetSysLog("04050003", "New Patient",
                                            String.Format("New Patient: PatientName({0}), PatientID({1})",
                                                    regWork.PatientName, regWork.PatientID), null, null, null));
                Loggers.LogForWorkFlow.info(string.Format("PatientName({0}), PID({1})", regWork.PatientName, regWork.PatientID), strLogSource);

                if (listWork == null)
                {
                    listWork = new List<BELROREL_WORK>();
                }
                // ExamAgent.Instance.CurrentWork must be set, because the view source and every
                // procedure field come from it.
                List<BELROREL_VIEW> _views = m_ViewProxy.GetViews(ExamAgent.Instance.CurrentWork.StudyID);
                // Unlike the protocol overload, StudyID is not blanked here, so the clone carries
                // regWork's StudyID into AddWork.
                BELROREL_WORK dbWork = regWork.Clone();
                dbWork.PerformedProtocolCodeValue = ExamAgent.Instance.CurrentWork.PerformedProtocolCodeValue;
                dbWork.PerformedProtocolCodeMeaning = ExamAgent.Instance.CurrentWork.PerformedProtocolCodeMeaning;
                dbWork.StudyDescription = ExamAgent.Instance.CurrentWork.StudyDescription;
                dbWork.Reserve1 = ExamAgent.Instance.CurrentWork.Reserve1;
                BELROREL_WORKREF dbWorkRef = regWork.WorkRef == null ? null : regWork.WorkRef.Clone();
                // The year test compares against DateTime.Now.Year as text, so any description
                // containing those digits is excluded.
                List<BELROREL_VIEW> listView = (from vw in _views
                                            where
                                            //not year
                                            !vw.ViewDescription.ToString().Contains(DateTime.Now.Year.ToString()) &&
                                            //not bone
                                            !vw.ViewID.TrimEqualNoCase("BONE") &&
                                            //not soft
                                            !vw.ViewID.TrimEqualNoCase("SOFT")
                                            select vw into v
                                            select new BELROREL_VIEW
                                            {
                                                ViewID = v.ViewID,
                                                ViewDescription = v.ViewDescription,
                                                BodyPart = v.BodyPart,
                                                Reserve1 = v.Reserve1
                                            }).ToList();
                // No UID and no study are created when every view was filtered out, yet the
                // success audit is still written.
                if (listView.Count > 0)
                {
                    string dicomRef = "";
                    m_DicomProxy.DCM_CreateUId(ref dicomRef);
                    dbWork.StudyInstanceUID = dicomRef;

                    Loggers.LogForWorkFlow.info(
                        string.Format(
                            "AddWork -> DB: StudyInstanceUID({0}), ProcedureCode({1}), ProcedureName({2})",
                            dbWork.StudyInstanceUID,
                            dbWork.PerformedProtocolCodeValue,
                            dbWork.PerformedProtocolCodeMeaning), strLogSource);
                    if (m_WorklistProxy.AddWork(dbWork, dbWorkRef, listView))
                    {
                        dbWork.WorkRef = dbWorkRef;
                        if (dbWork.PatientSex == "U")
                            dbWork.PatientSex = String.Empty;
                        listWork.Add(dbWork);
                    }
                }

                AuditAgent.Instance.AddPatientSuccessful(regWork.PatientID);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                AuditAgent.Instance.AddPatientFailed(regWork.PatientID);
            }
        }

        /// <summary>
        /// Delegates to WorklistProxy. The emergency, screening and import fillers all take their
        /// accession numbers from here.
        /// </summary>
        public string CreateAccessionNum()
        {
            return m_WorklistProxy.CreateAccessionNum();
        }

        /// <summary>
        /// Returns the first matching work, with its WORKREF attached, through the ref parameter.
        /// When nothing matches, the caller's work is left as it was.
        /// </summary>
        public void SearchWork(BELROREL_WORKLIST_QUERY_CRITERIA queryCriteria, ref BELROREL_WORK work)
        {
            List<BELROREL_WORK> lstWorks = m_WorklistProxy.GetLocalWorks(queryCriteria);
            if (lstWorks.Count > 0)
            {
                work = lstWorks[0];
                work.WorkRef = m_WorklistProxy.GetWorkRef(work.StudyID);
            }
        }
        /// <summary>
        /// Appends every match, each with its WORKREF, to the caller's list. That list must already
        /// exist, because this method never creates it, and its existing entries are kept.
        /// </summary>
        public void SearchWork(BELROREL_WORKLIST_QUERY_CRITERIA queryCriteria, ref List<BELROREL_WORK> work)
        {
            List<BELROREL_WORK> lstWorks =  m_WorklistProxy.GetLocalWorks(queryCriteria);
            if (lstWorks.Count > 0)
            {
                foreach (BELROREL_WORK item in lstWorks)
                {
                    // work2 is the same object as item, so WorkRef is set on the instance that
                    // GetLocalWorks returned.
                    BELROREL_WORK work2 = item;
                    work2.WorkRef = m_WorklistProxy.GetWorkRef(work2.StudyID);
                    work.Add(work2);
                }
            }
        }
        public BELROREL_WORKREF SearchWorkRef(BELROREL_WORK work)
        {
            return m_WorklistProxy.GetWorkRef(work.StudyID);
        }

        /// <summary>
        /// Plain query that, unlike SearchWork, does not load WORKREF rows.
        /// </summary>
        public List<BELROREL_WORK> SearchWorks(BELROREL_WORKLIST_QUERY_CRITERIA queryCriteria)
        {
            return m_WorklistProxy.GetLocalWorks(queryCriteria);
        }

        public bool IsPidExist(string pid)
        {
            return m_WorklistProxy.IsPidExist(pid);
        }

        /// <summary>
        /// Registers a patient and returns the works it passed to AddWork. The input work is
        /// completed in place with age, status and timestamps. With no protocol groups it is stored
        /// as a single study with a null view list. Otherwise one clone per group that has views is
        /// stored with blank StudyIDs. AddWork's result is not checked, and there is no exception
        /// handling or StudyInstanceUID generation, unlike SaveWorkToDB.
        /// </summary>
        public List<BELROREL_WORK> NewPatient(BELROREL_WORK work, List<BELROREL_PROTOCOL_INFO> listProtocol = null)
        {
            var listWork = new List<BELROREL_WORK>();
            work.PatientAge = GetAgeString(work.PatientDOB);
            work.StudyStatus = "SCHEDULED";
            work.StudyLock = "UNLOCKED";
            // 'NORMAL' stays only on the no-protocol path and for groups without procedure
            // information; groups with a procedure overwrite Reserve1 with its type.
            work.Reserve1 = "NORMAL";
            work.AdmittingTime = DateTime.Now;
            work.StudyStartDatetime = DateTime.Now;

            List<BELROREL_PROTOCOL_GROUP> listProtocolGroup = ProtocolOperation.GetProtocolGroupList(listProtocol);
            if (listProtocolGroup == null || listProtocolGroup.Count == 0)
            {
                Loggers.LogForWorkFlow.info("AddWork -> DB", strLogSource);
                // In this branch the original work object, not a clone, is stored and returned.
                m_WorklistProxy.AddWork(work, work.WorkRef, null);
                listWork.Add(work);
            }
            else
            {
                foreach (BELROREL_PROTOCOL_GROUP protocolGroup in listProtocolGroup)
                {
                    BELROREL_WORK dbWork = work.Clone();
                    dbWork.StudyID = string.Empty;
                    // The WORKREF is cloned from the already cloned work and its StudyID is
                    // cleared too, so neither row refers to an existing study.
                    BELROREL_WORKREF dbWorkRef = dbWork.WorkRef == null ? null : dbWork.WorkRef.Clone();
                    if (dbWorkRef != null)
                    {
                        dbWorkRef.StudyID = string.Empty;
                    }
                    if (protocolGroup.ProcedureInfo != null)
                    {
                        dbWork.PerformedProtocolCodeValue = protocolGroup.ProcedureInfo.strProcedureCode;
                        dbWork.PerformedProtocolCodeMeaning = protocolGroup.ProcedureInfo.strName;
                        dbWork.StudyDescription = protocolGroup.ProcedureInfo.strDescription;
                        dbWork.Reserve1 = protocolGroup.ProcedureInfo.strProcedureType;
                    }

                    List<BELROREL_VIEW> listView = (from v in protocolGroup.ViewInfoList
                                                select new BELROREL_VIEW
                                                {
                                                    ViewID = v.ViewID,
                                                    ViewDescription = v.ViewDescription,
                                                    BodyPart = v.BodyPartExamined,
                                                    Reserve1 = v.WorkStation
                                                }).ToList();
                    if (listView.Count > 0)
                    {
                        Loggers.LogForWorkFlow.info("AddWork -> DB", strLogSource);
                        m_WorklistProxy.AddWork(dbWork, dbWorkRef, listView);
                        listWork.Add(dbWork);
                    }
                }
            }
            return listWork;
        }

        /// <summary>
        /// Edits a patient and can add protocols in the same step. Unlike EditPatientInfo it has no
        /// try/catch, so any failure reaches the caller. Works are found by old ID and name without
        /// IsPreciseQuery. If none match, nothing changes and an empty list is returned, even when
        /// protocols were given. The returned list holds the studies the protocol step touched:
        /// oldWork for view additions, possibly more than once, and new clones for procedures.
        /// </summary>
        public List<BELROREL_WORK> EditPatient(BELROREL_WORK oldWork, BELROREL_WORK newWork, List<BELROREL_PROTOCOL_INFO> listProtocol = null)
        {
            BusinessLogic.WriteSysLog(
                BusinessLogic.GetSysLog("04050004", "Edit Patient",
                                        String.Format("Edit Patient: Old PatientName({0}), Old PatientID({1}), New PatientName({2}), New PatientID({3})",
                                                oldWork.PatientName, oldWork.PatientID, newWork.PatientName, newWork.PatientID), null, null, null));
            Loggers.LogForWorkFlow.info("Edit Patient...", strLogSource);
            Loggers.LogForWorkFlow.info(String.Format("Old PatientID({0}), Old PatientName({1}), PatientID({2}), PatientName({3})",
                                                oldWork.PatientID, oldWork.PatientName, newWork.PatientID, newWork.PatientName), strLogSource);

            List<BELROREL_WORK> listWork = new List<BELROREL_WORK>();

            Loggers.LogForWorkFlow.debug("GetLocalWorks -> DB", strLogSource);
            var query = new BELROREL_WORKLIST_QUERY_CRITERIA() { PatientID = oldWork.PatientID, PatientName = oldWork.PatientName };
            List<BELROREL_WORK> works = m_WorklistProxy.GetLocalWorks(query);

            Loggers.LogForWorkFlow.debug(string.Format("Study count: {0}", works.Count), strLogSource);

            if (works.Count > 0)
            {
                if (listProtocol != null)
                {
                    // Protocol additions run before the demographic loop, and works was queried
                    // before them, so that loop never revisits the new studies. They take their
                    // demographics directly from the newWork clone.
                    List<BELROREL_PROTOCOL_GROUP> listProtocolGroup = ProtocolOperation.GetProtocolGroupList(listProtocol);

                    foreach (BELROREL_PROTOCOL_GROUP protocolGroup in listProtocolGroup)
                    {
                        // The flag is read again for each group.
                        if (ConfigManager.SystemConfig["AddProtocol_OneProcedureOneStudy"].Ex_IsYes())
                        {
                            // With the flag set, a group without a procedure extends the current
                            // study, while each procedure becomes a new study of its own.
                            if (protocolGroup.ProcedureInfo == null)
                            {
                                List<BELROREL_VIEW> listView = (from v in protocolGroup.ViewInfoList
                                                            select new BELROREL_VIEW
                                                            {
                                                                ViewID = v.ViewID,
                                                                ViewDescription = v.ViewDescription,
                                                                BodyPart = v.BodyPartExamined,
                                                                Reserve1 = v.WorkStation
                                                            }).ToList();

                                Loggers.LogForWorkFlow.info("AddViewsByWork -> DB", strLogSource);
                                m_ViewProxy.AddViewsByWork(oldWork, listView);
                                // oldWork is added once per such group, so the list can contain it
                                // several times.
                                listWork.Add(oldWork);
                            }
                            else
                            {
                                // The new study is cloned from newWork, so it already carries the
                                // edited demographics. Its StudyID is blanked and it is scheduled
                                // with fresh timestamps.
                                BELROREL_WORK dbWork = newWork.Clone();
                                dbWork.StudyID = string.Empty;

                                dbWork.PerformedProtocolCodeValue = protocolGroup.ProcedureInfo.strProcedureCode;
                                dbWork.PerformedProtocolCodeMeaning = protocolGroup.ProcedureInfo.strName;
                                dbWork.StudyDescription = protocolGroup.ProcedureInfo.strDescription;
                                dbWork.Reserve1 = protocolGroup.ProcedureInfo.strProcedureType;
                                dbWork.StudyStartDatetime = DateTime.Now;
                                dbWork.AdmittingTime = DateTime.Now;
                                dbWork.StudyStatus = "SCHEDULED";

                                BELROREL_WORKREF dbWorkRef = newWork.WorkRef == null ? null : newWork.WorkRef.Clone();
                                if (dbWorkRef != null)
                                {
                                    dbWorkRef.StudyID = string.Empty;
                                }

                                List<BELROREL_VIEW> listView = (from v in protocolGroup.ViewInfoList
                                                            select new BELROREL_VIEW
                                                            {
                                                                ViewID = v.ViewID,
                                                                ViewDescription = v.ViewDescription,
                                                                BodyPart = v.BodyPartExamined,
                                                                Reserve1 = v.WorkStation
                                                            }).ToList();

                                Loggers.LogForWorkFlow.info("AddWork -> DB", strLogSource);
                                // AddWork's result is not checked, and no StudyInstanceUID is
                                // created before the call.
                                m_WorklistProxy.AddWork(dbWork, dbWorkRef, listView);
                                listWork.Add(dbWork);
                            }
                        }
                        else
                        {
                            // With the flag off, the views of every group are attached to oldWork,
                            // including groups with procedure information, whose procedure fields
                            // are not applied.
                            List<BELROREL_VIEW> listView = (from v in protocolGroup.ViewInfoList
                                                        select new BELROREL_VIEW
                                                        {
                                                            ViewID = v.ViewID,
                                                            ViewDescription = v.ViewDescription,
                                                            BodyPart = v.BodyPartExamined,
                                                            Reserve1 = v.WorkStation
                                                        }).ToList();

                            Loggers.LogForWorkFlow.info("AddViewsByWork -> DB", strLogSource);
                            m_ViewProxy.AddViewsByWork(oldWork, listView);
                            listWork.Add(oldWork);
                        }
                    }
                }

                bool isUpdateAllWorkAccessionNum = ConfigManager.WorkFlowConfig["EditPatient_AccessionNum_UpdateToSamePatientStudies"].Ex_IsYes();
                foreach (BELROREL_WORK w in works)
                {
                    // When this flag is set, only the study equal to oldWork.StudyID is edited;
                    // other studies of the patient keep their old demographics and ID.
                    if (ConfigManager.WorkFlowConfig["EditPatient_Only_UpdateToCurrentPatientStudy"].Ex_IsYes() && w.StudyID != oldWork.StudyID)
                        continue;

                    m_WorklistProxy.RemoveIdentityString(w);
                    w.PatientName = newWork.PatientName;
                    if (isUpdateAllWorkAccessionNum || w.StudyID.Equals(oldWork.StudyID))
                    {
                        w.AccessionNum = newWork.AccessionNum;
                        Loggers.LogForWorkFlow.debug(string.Format("New Accession Num: {0}", w.AccessionNum), strLogSource);
                    }
                    w.PatientSex = newWork.PatientSex;
                    w.PatientSize = newWork.PatientSize;
                    w.PatientDOB = newWork.PatientDOB;
                    // A new age of 'NA' keeps the stored age instead of recomputing it from the
                    // DOB.
                    if (newWork.PatientAge != "NA")
                    {
                        w.PatientAge = GetAgeString(newWork.PatientDOB);
                    }
                    w.Operatename = newWork.Operatename;
                    w.RefPhysician = newWork.RefPhysician;

                    // Comments and the requesting physician are copied here, but pregnancy status
                    // is not, unlike EditPatientInfo.
                    BELROREL_WORKREF workRef = m_WorklistProxy.GetWorkRef(w.StudyID);
                    if (workRef != null && newWork.WorkRef != null)
                    {
                        workRef.PatientComments = newWork.WorkRef.PatientComments;
                        workRef.StudyComments = newWork.WorkRef.StudyComments;
                        workRef.RequestingPhysician = newWork.WorkRef.RequestingPhysician;
                    }

                    // UpdateImage runs before the database writes and before w.PatientID changes,
                    // so it gets the old ID on w and the new one as its argument. workRef is
                    // passed as fetched and may be null.
                    BusinessLogic.UpdateImage(w, workRef, newWork.PatientID);
                    w.PatientID = newWork.PatientID;

                    Loggers.LogForWorkFlow.info(string.Format("UpdateWork -> DB: StudyID({0})", w.StudyID), strLogSource);
                    // Unlike EditPatientInfo, a sex of 'U' is not cleared on these works.
                    m_WorklistProxy.UpdateWork(w);
                    if (workRef != null)
                    {
                        Loggers.LogForWorkFlow.info(string.Format("UpdateWorkRef -> DB: StudyID({0})", workRef.StudyID), strLogSource);
                        m_WorklistProxy.UpdateWorkRef(workRef);
                    }
                }
            }
            return listWork;
        }

        #endregion
    }
}
