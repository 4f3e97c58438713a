/*
 * Serves as the PureMVC model proxy for worklist entries. It wraps the local data-access singleton
 * for querying, adding, updating, deleting, locking and status changes of works, and reaches the
 * DICOM and view proxies through the facade for remote worklist and PACS queries, UID creation,
 * view lists and study deletion. A per-instance list of identity keys, built from the configured
 * identity fields, is loaded lazily from local works and kept current by the add, update and
 * delete methods, so remote worklist results already stored locally are filtered out. Missing
 * StudyID, StudyInstanceUID and AccessionNum values are generated on add, and helpers convert
 * between birth dates and age strings such as 005D, 003M or 033Y.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Linq;

using Belrorel.Library;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataAccessProvider;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Other;
using Belrorel.Library.DataModel.XmlEntity.NetWork;

namespace Belrorel.Library.MVC.Model
{
    using System.Collections.Generic;
    using System.Data;

    using Belrorel.Library.DataModel;
    using Belrorel.Library.DataModel.XmlEntity.Other;
    using Belrorel.Library.DataModel.XmlEntity.Protocol;

    using PureMVC.Patterns;

    /// <summary>
    /// 此类为Model(数据模型层),worklist的所有基础服务都在此类
    /// </summary>
    public class WorklistProxy : Proxy
    {
        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="WorklistProxy" /> class. 
        /// </summary>
        public WorklistProxy()
            : base(NAME)
        {
            // Log messages from this proxy are tagged with the runtime type name, so a subclass
            // would log under its own name.
            strLogSource = GetType().Name;
            // The identity key list starts empty, which is what makes the first GetRemoteWorks
            // call load it from the local database.
            m_WorkIdentityIndexList = new List<string>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// 查询匹配本地工作单信息
        /// </summary>
        /// <returns>本地工作单</returns>
        public List<BELROREL_WORK> GetLocalWorks(BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            // The works come back from the local store synchronously; only their WorkRef records
            // are filled in afterwards.
            List<BELROREL_WORK> listWork = DrocDataAccessProvider.Instance.GetWorks(criteria);

            //异步获取工作单发出记录
            AsyncExecutor.BeginInvoke(delegate()
            {
                // The delegate handed to AsyncExecutor.BeginInvoke walks the same list object that
                // is returned, so the method does not wait for it and WorkRef may still be unset
                // when the caller first reads a work.
                foreach (BELROREL_WORK work in listWork)
                {
                    // Each work's send record is looked up by its StudyID and attached to the work
                    // in place.
                    work.WorkRef = DrocDataAccessProvider.Instance.GetWorkRef(work.StudyID);
                }
            });

            return listWork;
        }

        /// <summary>
        /// 查询匹配远程工作单信息
        /// </summary>
        /// <returns>远程工作单</returns>
        public List<BELROREL_WORK> GetRemoteWorks(BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            // The DICOM proxy is fetched from the facade by name; if it is not registered, the
            // result stays an empty list.
            DicomProxy dicom = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
            List<BELROREL_WORK> lstWorks = new List<BELROREL_WORK>();
            // RIS_GetWork fills this list with send records as well, but only the works are used
            // and this list is cleared before returning.
            List<BELROREL_WORKREF> lstWorkRefs = new List<BELROREL_WORKREF>();
            List<BELROREL_WORK> lisWlWorks = new List<BELROREL_WORK>();
            //过滤已有的工作单 各种可能性
            GetCurrentWorkIdentityIndexList();

            // RIS_GetWork fills lstWorks from the remote worklist and reports success; on failure
            // nothing is added and an empty list is returned.
            if (dicom != null && dicom.RIS_GetWork(lstWorks, lstWorkRefs, criteria))
            {
                // Each remote work is kept only if its identity key is not empty and not already
                // in the local key list. For example, with PatientID and AccessionNum configured,
                // a remote work whose key is "P1,A9," is dropped when a local work has the same
                // two values.
                lisWlWorks.AddRange(lstWorks.Select(work => new { work, strTemp = GetIdentityString(work) }).Where(a => !m_WorkIdentityIndexList.Contains(a.strTemp) && !(string.IsNullOrEmpty(a.strTemp))).Select(a => a.work));
            }
            // The temporary lists are cleared; lisWlWorks keeps its own references to the kept
            // works, so the result is unaffected.
            lstWorks.Clear();
            lstWorkRefs.Clear();
            return lisWlWorks;
        }

        /// <summary>
        /// 创建工作单的唯一性标识
        /// </summary>
        /// <param name="workInfo"></param>
        /// <returns>工作单标识字符串</returns>
        public string GetIdentityString(BELROREL_WORK workInfo)
        {
            // A null work yields an empty key, which every caller treats as no key and never
            // stores.
            if (workInfo == null)
                return "";
            // The configured identity items decide which fields make up the key and in what order,
            // so changing that configuration changes every key computed after the change.
            WorkIdentityIndex objWorkIdentityIndex = ConfigManager.WorkIdentity;
            int nLen = objWorkIdentityIndex.data.Length;
            StringBuilder strBuilder = new StringBuilder();

            // Every enabled field value is appended with a trailing comma. For example, PatientID
            // "P1" and AccessionNum "A9" give "P1,A9,". If all enabled fields are empty, the key
            // is a string of commas, such as ",,". That is not empty, so such works share one key.
            for (int i = 0; i < nLen; i++)
            {
                //只找到使用为"Y"的项
                if (objWorkIdentityIndex.data[i].use.Trim().ToUpperInvariant() != "Y")
                {
                    continue;
                }
                // Item names are matched in lower case; a name not listed below adds nothing to
                // the key.
                switch (objWorkIdentityIndex.data[i].item.ToLowerInvariant())
                {
                    case "patientid":
                        strBuilder.Append(workInfo.PatientID + ",");
                        break;
                    case "accessionnum":
                        strBuilder.Append(workInfo.AccessionNum + ",");
                        break;
                    case "otherpatientid":
                        strBuilder.Append(workInfo.OtherPatientID + ",");
                        break;
                    case "admissionid":
                        strBuilder.Append(workInfo.AdmissionID + ",");
                        break;
                    case "scheduledprocedurestepid":
                        strBuilder.Append(workInfo.ScheduledProcedureStepID + ",");
                        break;
                    // The configured item requestedprocedureuid takes its value from
                    // RequestedProcedureID.
                    case "requestedprocedureuid":
                        strBuilder.Append(workInfo.RequestedProcedureID + ",");
                        break;
                    // The configured item procedurecodevalue takes its value from
                    // ScheduledProtocolCodeValue.
                    case "procedurecodevalue":
                        strBuilder.Append(workInfo.ScheduledProtocolCodeValue + ",");
                        break;
                    case "studyinstanceuid":
                        strBuilder.Append(workInfo.StudyInstanceUID + ",");
                        break;
                }
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// 移除Worklist中的工作单
        /// </summary>
        /// <param name="work">工作单(不做任何移除工作，只移除完成过的工作单中的唯一性标识)</param>
        public void RemoveIdentityString(BELROREL_WORK work)
        {
            // The key is rebuilt from the work's current field values, so it only matches a stored
            // key if those fields are unchanged since the key was added.
            string strKey = GetIdentityString(work);
            if (m_WorkIdentityIndexList.Contains(strKey) && !(String.IsNullOrEmpty(strKey)))
            {
                //只做清除工作
                m_WorkIdentityIndexList.Remove(strKey);
            }
        }

        /// <summary>
        /// Loads identity keys from every local work whose RegSource is W, but only while the list
        /// is empty. Once filled, the list is maintained by AddWork, UpdateWork and the delete
        /// methods. If every key gets removed, the next call reloads the list from the database.
        /// </summary>
        private void GetCurrentWorkIdentityIndexList()
        {
            if (m_WorkIdentityIndexList == null)
            {
                m_WorkIdentityIndexList = new List<string>();
            }
            // A non-empty list counts as already loaded, so the database is not queried again.
            if (m_WorkIdentityIndexList.Count > 0)
            {
                return;
            }
            BELROREL_WORKLIST_QUERY_CRITERIA criteria = new BELROREL_WORKLIST_QUERY_CRITERIA();
            // Only works registered with source W are used to seed the list.
            criteria.RegSource = "W";
            List<BELROREL_WORK> works = DrocDataAccessProvider.Instance.GetWorks(criteria);
            string strKey;
            foreach (BELROREL_WORK u in works)
            {
                strKey = GetIdentityString(u);
                // Duplicate and empty keys are skipped, so each key appears at most once.
                if (!m_WorkIdentityIndexList.Contains(strKey) && !(string.IsNullOrEmpty(strKey)))
                {
                    m_WorkIdentityIndexList.Add(strKey);
                }
            }
        }

        /// <summary>
        /// 查询匹配本地工作单信息
        /// </summary>
        /// <param name="patientID">患者ID</param>
        /// <returns>影像列表</returns>
        public List<BELROREL_WORK> GetPPACSWorks(BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            DicomProxy dicom = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
            // Returns null rather than an empty list when the DICOM proxy is unavailable;
            // otherwise the local PACS study list for the criteria.
            return dicom != null ? dicom.PACS_LoadStudyInfo(criteria) : null;
        }

        /// <summary>
        /// 查询匹配远程工作单信息
        /// </summary>
        /// <returns>本地工作单</returns>
        public List<BELROREL_WORK> GetRemotePACSWorks(DicomNode src, BELROREL_WORKLIST_QUERY_CRITERIA criteria)
        {
            return src.HostName != "127.0.0.1" ? DicomProxy.PACS_Query(src, ConfigManager.GetLocalDicomNode(), criteria).ToList() : GetPPACSWorks(criteria);
        }

        /// <summary>
        /// 创建AccessionNum
        /// </summary>
        /// <returns>AccessionNum</returns>
        public string CreateAccessionNum()
        {
            // The counter is static, so all instances share it. It wraps from 99 back to 0: at 99
            // the increment gives 100 and 100 % 100 is 0.
            m_nAccessionNumbOrder = (++m_nAccessionNumbOrder) % 100;
            // The accession number is a 14-digit timestamp down to the second plus the two-digit
            // counter, so up to 100 calls within one second give distinct values.
            StringBuilder strBuilder = new StringBuilder(DateTime.Now.ToString("yyyyMMddHHmmss"))
                .Append(string.Format("{0:00}", m_nAccessionNumbOrder));
            return strBuilder.ToString();
        }

        /// <summary>
        /// 增加本地工作单
        /// </summary>
        /// <param name="work">工作单信息</param>
        /// <returns>增加是否成功</returns>
        public bool AddWork(BELROREL_WORK work)
        {
            // Delegates to the three-argument overload with no send record and no view list.
            return AddWork(work, null, null);
        }

        /// <summary>
        /// 增加本地工作单
        /// </summary>
        /// <param name="work">工作单信息</param>
        /// <param name="listView">影像列表</param>
        /// <returns>增加是否成功</returns>
        public bool AddWork(BELROREL_WORK work, List<BELROREL_VIEW> listView)
        {
            // Delegates to the three-argument overload without a send record.
            return AddWork(work, null, listView);
        }

        /// <summary>
        /// 增加本地工作单
        /// </summary>
        /// <param name="work">工作单信息</param>
        /// <param name="listView">影像列表</param>
        /// <returns>增加是否成功</returns>
        public bool AddWork(BELROREL_WORK work, BELROREL_WORKREF workRef, List<BELROREL_VIEW> listView)
        {
            // The per-instance counter is reset only once it has passed 9999, so after the
            // increment it runs from 1 to 10000.
            if (m_nCount > 9999)
                m_nCount = 0;
            m_nCount++;

            // A missing StudyID is built from a 12-digit timestamp plus the counter padded to four
            // digits. For example, counter 7 gives a suffix of 0007, and the value 10000 gives a
            // five-digit suffix.
            if (string.IsNullOrEmpty(work.StudyID))
            {
                StringBuilder sbStudyID = new StringBuilder(DateTime.Now.ToString("yyMMddHHmmss"))
                    .Append(string.Format("{0:0000}", m_nCount));
                work.StudyID = sbStudyID.ToString();
            }

            // A missing StudyInstanceUID is generated by the DICOM proxy; if that proxy is
            // unavailable, the UID is set to an empty string.
            if (string.IsNullOrEmpty(work.StudyInstanceUID))
            {
                DicomProxy dicom = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
                string strUID = "";
                if (dicom != null)
                {
                    dicom.DCM_CreateUId(ref strUID);
                }
                work.StudyInstanceUID = strUID;
            }

            // A missing accession number is generated only after the StudyID and UID steps, using
            // the shared two-digit counter.
            if (string.IsNullOrEmpty(work.AccessionNum))
            {
                //执行单号
                work.AccessionNum = CreateAccessionNum();
            }

            // The data-access layer takes lists, so the single work is wrapped in a one-item list.
            List<BELROREL_WORK> listWork = new List<BELROREL_WORK>
                                           {
                                               work
                                           };
            List<BELROREL_WORKREF> listWorkRef = null;
            // A send record is attached only when given. It inherits the work's StudyID when it
            // has none, so the two records stay linked.
            if (workRef != null)
            {
                if (string.IsNullOrEmpty(workRef.StudyID))
                {
                    workRef.StudyID = work.StudyID;
                }
                listWorkRef = new List<BELROREL_WORKREF>
                                  {
                                      workRef
                                  };
            }

            bool success = false;
            // The identity key and the views are added only after the database insert succeeds.
            if (DrocDataAccessProvider.Instance.AddWorks(listWork, listWorkRef))
            {
                // 添加工作单唯一性标识
                string strKey = GetIdentityString(work);
                if (!m_WorkIdentityIndexList.Contains(strKey) && !(String.IsNullOrEmpty(strKey)))
                {
                    m_WorkIdentityIndexList.Add(strKey);
                }

                // 添加工作单对应的影像列表
                ViewProxy proxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
                // The result is true only when both the work insert and AddViewsByWork succeed. A
                // missing view proxy makes it false even though the work was stored.
                if (proxy != null)
                {
                    success = proxy.AddViewsByWork(work, listView);
                }
            }
            return success;
        }

        /// <summary>
        /// 删除本地工作单
        /// </summary>
        /// <param name="work">工作单</param>
        /// <returns>删除是否成功</returns>
        public bool DeleteWork(BELROREL_WORK work)
        {
            // The key is removed before the database delete and regardless of its result, so a
            // failed delete leaves the work in the database without its key.
            string strKey = GetIdentityString(work);
            // 移除工作单唯一性标识
            if (m_WorkIdentityIndexList.Contains(strKey))
            {
                m_WorkIdentityIndexList.Remove(strKey);
            }
            return DrocDataAccessProvider.Instance.DeleteWork(work.StudyID);
        }

        /// <summary>
        /// 删除本地工作单
        /// </summary>
        /// <param name="works">工作单列表</param>
        /// <returns>删除是否成功</returns>
        public bool DeleteWork(List<BELROREL_WORK> works)
        {
            // StudyIDs are collected without duplicates so each study is passed to the bulk delete
            // once.
            List<string> lstStudyID = new List<string>();
            foreach (BELROREL_WORK work in works)
            {
                string strKey = GetIdentityString(work);
                // 移除工作单唯一性标识
                if (m_WorkIdentityIndexList.Contains(strKey))
                {
                    m_WorkIdentityIndexList.Remove(strKey);
                }
                // Two works with the same StudyID, for example two views of one study, produce a
                // single entry.
                if (!lstStudyID.Contains(work.StudyID))
                    lstStudyID.Add(work.StudyID);
            }
            // One bulk delete covers all collected StudyIDs, and its result is returned for the
            // batch as a whole.
            return DrocDataAccessProvider.Instance.DeleteWork(lstStudyID.ToArray());
        }


        /// <summary>
        /// 修改工作单
        /// </summary>
        /// <param name="work">工作单</param>
        /// <returns>修改是否成功</returns>
        public bool UpdateWork(BELROREL_WORK work)
        {
            // The key is added only after the database update succeeds.
            bool success = DrocDataAccessProvider.Instance.UpdateWork(work);
            if (success)
            {
                // A key is built from the updated values. A key built from the old values, if the
                // identity fields changed, is not removed here.
                string strKey = GetIdentityString(work);
                if (!m_WorkIdentityIndexList.Contains(strKey) && !(String.IsNullOrEmpty(strKey)))
                {
                    m_WorkIdentityIndexList.Add(strKey);
                }
            }
            return success;
        }

        /// <summary>
        /// 修改工作单
        /// </summary>
        /// <param name="listWork">工作单</param>
        /// <returns>修改是否成功</returns>
        public bool UpdateWorks(List<BELROREL_WORK> listWork)
        {
            // An empty list returns false.
            bool success = false;
            foreach (BELROREL_WORK work in listWork)
            {

                // Each work is updated in turn; the result reflects only the last work, so an
                // earlier failure is hidden by a later success.
                success = UpdateWork(work);
            }
            return success;
        }

        /// <summary>
        /// 修改工作单发出记录
        /// </summary>
        /// <param name="workRef">工作单发出记录</param>
        /// <returns>修改是否成功</returns>
        public bool UpdateWorkRef(BELROREL_WORKREF workRef)
        {
            // Forwards directly to the data-access layer without touching the identity keys.
            bool success = DrocDataAccessProvider.Instance.UpdateWorkRef(workRef);
            return success;
        }



        /// <summary>
        /// 根据患者生日计算出患者年龄
        /// </summary>
        /// <param name="dtDob">患者生日</param>
        /// <returns>患者年龄</returns>
        public static string GetActAge(DateTime dtDob)
        {
            // DateTime.MinValue stands for an unknown birth date and yields an empty age.
            if (dtDob == DateTime.MinValue)
                return "";

            int nBirthMonth = dtDob.Month;
            int nBirthYear = dtDob.Year;
            DateTime dtNow = DateTime.Now;
            int nNowYear = dtNow.Year;
            int nNowMonth = dtNow.Month;

            // A birth date now or in the future gives zero or negative days and returns 000D.
            TimeSpan ts = dtNow - dtDob;
            if (ts.Days <= 0)
                return "000D";

            // Up to 30 days the age is given in days, padded to three digits. For example, 12 days
            // gives 012D.
            if (ts.Days <= 30)
                return string.Format("{0}{1}", ts.Days.ToString("000"), "D");

            // Past 30 days the unit is chosen from the difference in calendar years between now
            // and the birth date.
            switch (nNowYear - nBirthYear)
            {
                case 0:
                    // Within the same calendar year the age is the month difference, ignoring
                    // days. For example, born in month 3 and now in month 5 gives 002M.
                    if (nNowMonth - nBirthMonth > 0)
                    {
                        return string.Format("{0}{1}", (nNowMonth - nBirthMonth).ToString("000"), "M");
                    }
                    break;
                case 1:
                    // One calendar year apart with the current month past the birth month gives
                    // 001Y.
                    if (nNowMonth - nBirthMonth > 0)
                    {
                        return string.Format("{0}{1}", (nNowYear - nBirthYear).ToString("000"), "Y");
                    }
                    if (nNowMonth - nBirthMonth == 0)
                    {
                        DateTime dtCheckDayome = DateTime.Now;
                        // In the birth month of the following year, the age becomes 001Y once
                        // today's day reaches the birth day. Otherwise it is 12 minus the birth
                        // month plus the current month minus 1 in months; for example, born in
                        // month 4 gives 011M.
                        if (dtCheckDayome.Day - dtDob.Day >= 0)
                        {
                            return string.Format("{0}{1}", (nNowYear - nBirthYear).ToString("000"), "Y");
                        }
                        return string.Format("{0}{1}", (12 - nBirthMonth + nNowMonth - 1).ToString("000"), "M");
                    }
                    // When the current month is before the birth month, the age is given in
                    // months. For example, born in month 11 and now in month 2 gives 12 − 11 + 2 =
                    // 003M.
                    return string.Format("{0}{1}", (12 - nBirthMonth + nNowMonth).ToString("000"), "M");
                default:
                    // Two or more calendar years apart, the year difference is reduced by one
                    // until the birthday has been reached this year. For example, a 34-year
                    // difference with the birth month still ahead gives 033Y.
                    if (nNowYear - nBirthYear > 1)
                    {
                        if (nNowMonth - nBirthMonth > 0)
                        {
                            return string.Format("{0}{1}", (nNowYear - nBirthYear).ToString("000"), "Y");
                        }
                        if (nNowMonth - nBirthMonth == 0)
                        {
                            DateTime dtCheckDayome = DateTime.Now;
                            if (dtCheckDayome.Day - dtDob.Day >= 0)
                            {
                                return string.Format("{0}{1}", (nNowYear - nBirthYear).ToString("000"), "Y");
                            }
                            return string.Format("{0}{1}", (nNowYear - nBirthYear - 1).ToString("000"), "Y");
                        }
                        return string.Format("{0}{1}", (nNowYear - nBirthYear - 1).ToString("000"), "Y");
                    }
                    break;
            }
            // Any case not returned above, such as the same year with no month difference, falls
            // back to 000D.
            return "000D";
        }
        /// <summary>
        /// 根据年龄和当前日期计算出生日期 此函数比较复杂 上面两个函数对应 一定不能随便修改而且有些问题这些就是为了转换回来计算年龄
        /// </summary>
        /// <param name="strAge">年龄</param>
        /// <returns>出生日期</returns>
        public DateTime GetActBirthDate(string strAge)
        {
            // DateTime.MinValue is returned whenever the text cannot be parsed or its number is
            // out of the accepted range.
            DateTime dtBirthDate = DateTime.MinValue;

            // An M suffix is read as months. Only 1 to 11 are accepted, so 012M or 000M return
            // MinValue.
            if (strAge.EndsWith("M", StringComparison.Ordinal))
            {
                int nMonth;
                int.TryParse(strAge.TrimEnd("M".ToCharArray()), out nMonth);

                if (nMonth >= 1 && nMonth < 12)
                {
                    int nCurMonth = DateTime.Now.Month;
                    // The birth month is counted back from the current month, wrapping into the
                    // previous year when needed. For example, now in month 3 with 005M gives month
                    // 10 of last year, and now in month 8 with 003M gives month 5 of this year.
                    // The day is today's day, clamped to the length of the target month.
                    dtBirthDate = nCurMonth <= nMonth
                                      ? new DateTime(DateTime.Now.Year - 1, 12 - nMonth + nCurMonth, CheckDateTimeDays(DateTime.Now.Year - 1, 12 - nMonth + nCurMonth, DateTime.Now.Day))
                                      : new DateTime(DateTime.Now.Year, nCurMonth - nMonth, CheckDateTimeDays(DateTime.Now.Year, nCurMonth - nMonth, DateTime.Now.Day));
                }
            }
            else if (strAge.EndsWith("D", StringComparison.Ordinal))
            {
                int nDay;
                int.TryParse(strAge.TrimEnd("D".ToCharArray()), out nDay);

                // A D suffix is read as days. Only 1 to 30 are accepted, matching the range
                // GetActAge writes in days.
                if (nDay >= 1 && nDay <= 30)
                {
                    int nCurDay = DateTime.Now.Day;
                    // When today's day is larger than the count, the birth date stays in this
                    // month. For example, today's day 20 with 005D gives day 15.
                    if (nCurDay > nDay)
                    {
                        dtBirthDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, CheckDateTimeDays(DateTime.Now.Year, DateTime.Now.Month, nCurDay - nDay));
                    }
                    else
                    {
                        if (DateTime.Now.Month == 1)
                        {
                            // In month 1 the borrow goes into December of last year. For example,
                            // today's day 3 with 010D gives 31 − 10 + 3 = 24, that is December 24.
                            dtBirthDate = new DateTime(DateTime.Now.Year - 1, 12, CheckDateTimeDays(DateTime.Now.Year - 1, 12, DateTime.DaysInMonth(DateTime.Now.Year - 1, 12) - nDay + nCurDay));
                        }
                        else
                        {
                            // 上个月的天数 + 今天月份的日期 - nDay
                            int nLastMouthDays = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month - 1) - nDay + nCurDay;
                            // The borrowed day in the previous month must be at least 1. For
                            // example, in month 3 of a year whose February has 28 days, today's
                            // day 3 with 010D gives 28 − 10 + 3 = 21, February 21.
                            if (nLastMouthDays >= 1)
                            {
                                dtBirthDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month - 1, CheckDateTimeDays(DateTime.Now.Year, DateTime.Now.Month - 1, nLastMouthDays));
                            }
                            else
                            {
                                // If borrowing one month is not enough, the shortfall is taken
                                // from two months back. For example, month 3, day 1, 030D and a
                                // 28-day February give −1, then January's 31 days minus 1 gives
                                // January 30.
                                nLastMouthDays = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month - 2) + nLastMouthDays;
                                dtBirthDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month - 2, CheckDateTimeDays(DateTime.Now.Year, DateTime.Now.Month - 2, nLastMouthDays));
                            }
                        }
                    }
                }
            }
            else
            {
                // A Y suffix or a bare number is read as years. Any other text, or an unparsable
                // number, leaves nYear at 0 and returns MinValue.
                int nYear;
                if (strAge.EndsWith("Y", StringComparison.Ordinal))
                {
                    int.TryParse(strAge.TrimEnd("Y".ToCharArray()), out nYear);
                }
                else
                {
                    int.TryParse(strAge, out nYear);
                }
                if (nYear >= 1 && nYear <= 150)
                {
                    // The birth date keeps today's month and day that many years back. The day is
                    // clamped, so a February 29 today becomes February 28 in a non-leap year.
                    dtBirthDate = new DateTime(DateTime.Now.Year - nYear, DateTime.Now.Month, CheckDateTimeDays(DateTime.Now.Year - nYear, DateTime.Now.Month, DateTime.Now.Day));
                }
            }
            return dtBirthDate;
        }

        /// <summary>
        /// Returns the requested day, capped at the last day of the given month. For example, day
        /// 31 in a 30-day month becomes 30. Values below 1 are passed through unchanged.
        /// </summary>
        private int CheckDateTimeDays(int year, int month, int day)
        {
            int nWorkDay = DateTime.DaysInMonth(year, month);
            if (nWorkDay > day)
            {
                nWorkDay = day;
            }
            return nWorkDay;
        }
        /// <summary>
        /// 删除pacs中的study
        /// </summary>
        /// <param name="work"></param>
        /// <returns></returns>
        public bool DeletePacsStudy(BELROREL_WORK work)
        {
            DicomProxy dicom = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
            // Returns false when the DICOM proxy is missing; otherwise the result of deleting the
            // work's study from the PACS, passing null as the second argument.
            return dicom != null && dicom.PACS_DeleteStudy(work, null);
        }

        /// <summary>
        /// 获得一个工作单的所有影像文件名
        /// </summary>
        /// <returns>影像文件名列表</returns>
        public List<string> GetWorkImageFiles(BELROREL_WORK work)
        {
            DicomProxy dicom = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
            if (dicom == null)
            {
                // Null, not an empty list, signals that the DICOM proxy is unavailable.
                return null;
            }
            List<BELROREL_SERIES_IMAGE> listImage = dicom.PACS_LoadImagesInfo(work);
            // Each image's primary SOP instance UID is resolved to a file name, and images with no
            // resolvable file are left out.
            return listImage.Select(s => dicom.PACS_GetFileNameByUID(s.strPrimarySopUID)).Where(f => !string.IsNullOrEmpty(f)).ToList();
        }
        /// <summary>
        /// 检查WorkID是否已存在
        /// </summary>
        /// <param name="studyId">studyid</param>
        /// <returns>检查是否成功</returns>
        public bool IsWorkExist(string studyId)
        {
            return DrocDataAccessProvider.Instance.IsWorkExist(studyId);
        }

        /// <summary>
        /// 检查患者ID是否已存在
        /// </summary>
        /// <param name="pid">患者ID</param>
        /// <returns>检查是否成功</returns>
        public bool IsPidExist(string pid)
        {
            // An exact match on PatientID is requested; the ID counts as existing only if at least
            // one work is returned.
            List<BELROREL_WORK> works = DrocDataAccessProvider.Instance.GetWorks(new BELROREL_WORKLIST_QUERY_CRITERIA { PatientID = pid, IsPreciseQuery = true });
            return works != null && works.Count > 0;
        }

        /// <summary>
        /// 执行单详细信息
        /// </summary>
        /// <param name="studyId">studyid</param>
        /// <returns>执行单详细信息</returns>
        public BELROREL_WORK GetWork(string studyId)
        {
            return DrocDataAccessProvider.Instance.GetWork(studyId);
        }

        /// <summary>
        /// 检查执行单发出记录
        /// </summary>
        /// <param name="strStudyId">studyid</param>
        /// <returns>执行单发出记录</returns>
        public BELROREL_WORKREF GetWorkRef(string strStudyId)
        {
            return DrocDataAccessProvider.Instance.GetWorkRef(strStudyId);
        }

        /// <summary>
        /// 根据患者的PatientID获取指定患者的执行单信息
        /// </summary>
        /// <param name="patientId">患者ID</param>
        /// <returns>执行单信息</returns>
        public List<BELROREL_WORK> GetWorks(string patientId)
        {
            BELROREL_WORKLIST_QUERY_CRITERIA criteria = new BELROREL_WORKLIST_QUERY_CRITERIA();
            criteria.PatientID = patientId;
            // Only PatientID is set on the criteria; how the match is made is left to the
            // data-access defaults.
            return DrocDataAccessProvider.Instance.GetWorks(criteria);
        }

        /// <summary>
        /// 删除数据库中数据
        /// </summary>
        public void ClearDatabase()
        {
            DrocDataAccessProvider.Instance.ClearDatabase();
        }

        /// <summary>
        /// 锁定study
        /// </summary>
        /// <returns>返回是否锁定成功</returns>
        public bool LockStudy(BELROREL_WORK work)
        {
            return DrocDataAccessProvider.Instance.LockWork(work);
        }

        /// <summary>
        /// 解锁study
        /// </summary>
        /// <returns>返回是否解锁成功</returns>
        public bool UnlockStudy(BELROREL_WORK work)
        {
            return DrocDataAccessProvider.Instance.UnlockWork(work);
        }

        /// <summary>
        /// 查找最早一条工作单
        /// </summary>
        /// <returns>返回最早一条工作单信息</returns>
        public BELROREL_WORK GetEarliestWork()
        {
            return DrocDataAccessProvider.Instance.GetEarliestWork();
        }

        /// <summary>
        /// 修改发送状态
        /// </summary>
        /// <param name="studyInstanceUID">StudyInstanceUID</param>
        /// <param name="queueStatus">发送状态</param>
        /// <returns>返回是否成功</returns>
        public bool UpdateWorkSendStatus(string studyInstanceUID, string queueStatus)
        {
            return DrocDataAccessProvider.Instance.UpdateWorkSendStatus(studyInstanceUID, queueStatus);
        }

        /// <summary>
        /// 修改打印状态
        /// </summary>
        /// <param name="studyInstanceUID">StudyInstanceUID</param>
        /// <param name="queueStatus">打印状态</param>
        /// <returns>返回是否成功</returns>
        public bool UpdateWorkPrintStatus(string studyInstanceUID, string queueStatus)
        {
            return DrocDataAccessProvider.Instance.UpdateWorkPrintStatus(studyInstanceUID, queueStatus);
        }

        /// <summary>
        /// 修改报告状态
        /// </summary>
        /// <param name="studyInstanceUID">StudyInstanceUID</param>
        /// <param name="reportStatus">报告状态</param>
        /// <returns>返回是否成功</returns>
        public bool UpdateWorkReportStatus(string studyInstanceUID, string reportStatus)
        {
            return DrocDataAccessProvider.Instance.UpdateWorkReportStatus(studyInstanceUID, reportStatus);
        }

        /// <summary>
        /// 添加Worklist到本地SQLite数据库
        /// </summary>
        /// <param name="work"></param>
        /// <param name="workRef"></param>
        public void AddWorklistToLocalDB(BELROREL_WORK work, BELROREL_WORKREF workRef = null)
        {
            // A work whose StudyID already exists locally is skipped entirely, with no update and
            // no key change.
            if (!IsWorkExist(work.StudyID))
            {
                Loggers.LogForWorkFlow.info("Add worklist to local DB...", strLogSource);

                // A start time equal to DateTime.MinValue or to the OLE Automation zero date is
                // treated as unset and replaced with the current time.
                if (work.StudyStartDatetime.ToString("yyyy-MM-dd HH:mm:ss").Equals("1899-12-30 00:00:00") || work.StudyStartDatetime == DateTime.MinValue)
                {
                    work.StudyStartDatetime = DateTime.Now;
                }
                // The age is recomputed from the birth date only when a real birth date is
                // present; otherwise any incoming PatientAge is kept.
                if ((work.PatientDOB != DateTime.MinValue) && (!work.PatientDOB.ToString("yyyy-MM-dd").Equals("1899-12-30")))
                {
                    work.PatientAge = GetActAge(work.PatientDOB);
                    Loggers.LogForWorkFlow.debug(string.Format("Patient age: {0}", work.PatientAge), strLogSource);
                }
                // Every work added through this path is stored as SCHEDULED, whatever status it
                // arrived with.
                work.StudyStatus = "SCHEDULED";
                if (string.IsNullOrEmpty(work.PatientSize))
                {
                    work.PatientSize = "MEDIUM";
                }

                DicomProxy dicom = MyFacade.getInstance().RetrieveProxy(DicomProxy.NAME) as DicomProxy;
                if (string.IsNullOrEmpty(work.StudyInstanceUID))
                {
                    string studyUid = "";
                    // As in AddWork, the UID is filled only when it is empty, but here the DICOM
                    // proxy is used without a null check.
                    dicom.DCM_CreateUId(ref studyUid);
                    work.StudyInstanceUID = studyUid;
                }
                if (string.IsNullOrEmpty(work.Operatename))
                {
                    // A work with no operator is stamped with the current user's ID.
                    work.Operatename = WorkFlow.Instance.CurrentUser.Userid;
                }
                List<BELROREL_VIEW> views=new List<BELROREL_VIEW>();
                // The configured procedure is looked up by the performed protocol code. Its type
                // goes into Reserve1, which IsWorksOfSamePatient later compares with STITCH.
                Procedure proc = ConfigManager.Procedure[work.PerformedProtocolCodeValue];
                if (proc != null)
                {
                    work.Reserve1 = proc.ProcedureType;
                    // One view row is built for each child view name of the procedure that
                    // resolves in the view configuration; names with no configured view are
                    // dropped.
                    views.AddRange(proc.viewSets.ChildViews.Select(childView => ConfigManager.View[childView.Text]).Where(v => v != null).Select(v => new BELROREL_VIEW
                    {
                        ViewID = v.ViewID,
                        ViewDescription = v.ViewDescription,
                        BodyPart = v.BodyPartExamined,
                        Reserve1 = v.WorkStation
                    }));
                }
                Loggers.LogForWorkFlow.info(string.Format("AddWork -> DB: StudInstanceUID({0}), PatientID({1}), ProcedureCode({2}), ProcedureName({3})",
                    work.StudyInstanceUID, work.PatientID, work.PerformedProtocolCodeValue, work.PerformedProtocolCodeMeaning), strLogSource);

                // AddWork fills any remaining generated identifiers, stores the work and views,
                // and records the identity key. Its success result is not checked here.
                AddWork(work, workRef, views);

                Loggers.LogForWorkFlow.info("Add worklist to local DB done", strLogSource);
            }
        }

        /// <summary>
        /// 添加Worklist到本地SQLite数据库
        /// </summary>
        /// <param name="works"></param>
        public void AddWorklistToLocalDB(IEnumerable<BELROREL_WORK> works)
        {
            foreach (BELROREL_WORK work in works)
            {
                // Each work is added with its own WorkRef, so the existence check and defaults
                // apply per work.
                AddWorklistToLocalDB(work, work.WorkRef);
            }
        }

        /// <summary>
        /// 删除WORK, 图像等
        /// </summary>
        /// <param name="work"></param>
        /// <returns></returns>
        public bool DeleteStudyWithImage(BELROREL_WORK work)
        {
            // Only works with an empty lock field or the value UNLOCKED are deleted; any other
            // lock value returns false without touching files.
            if (string.IsNullOrEmpty(work.StudyLock) || work.StudyLock.Equals("UNLOCKED"))
            {
                // The view proxy supplies the stored views and images of the study; without it,
                // nothing is deleted.
                ViewProxy viewProxy = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
                if (viewProxy == null)
                    return false;

                // A system log entry records the deletion before any file is removed.
                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("04050005", "Delete Study",
                    string.Format("Delete Study: PatientName({0}), PatientID({1}), StudyInstanceUID({2})",
                    work.PatientName, work.PatientID, work.StudyInstanceUID)));

                Loggers.LogForCommonMessage.debug(string.Format("Get views of study: StudyID({0})", work.StudyID), strLogSource);
                // Views are loaded by StudyID together with their local image lists.
                List<BELROREL_VIEW> listView = viewProxy.LoadViewImageByWork(work.StudyID);
                Loggers.LogForCommonMessage.debug(string.Format("View count: {0}", listView.Count), strLogSource);

                foreach (BELROREL_VIEW view in listView)
                {
                    List<BELROREL_LOCAL_IMAGE> listLocalImage = view.LocalImageList;

                    // Views without local images have nothing on disk to remove.
                    if (listLocalImage == null || listLocalImage.Count == 0)
                        continue;

                    foreach (BELROREL_LOCAL_IMAGE localImage in listLocalImage)
                    {
                        if (localImage != null && !string.IsNullOrEmpty(localImage.ImageFileName))
                        {
                            string srcFile = localImage.ImageFileName;

                            // For each image, the derived raw, bak and icon files are removed
                            // first, and a warning is logged for each one that is missing.
                            string rawFile = CommonMethods.Instance.GetRaw(srcFile);
                            if (File.Exists(rawFile))
                            {
                                Loggers.LogForCommonMessage.info(string.Format("Delete raw image: {0}", rawFile), strLogSource);
                                File.Delete(rawFile);
                            }
                            else
                            {
                                Loggers.LogForCommonMessage.warn(string.Format("Raw image not exist: {0}", rawFile), strLogSource);
                            }

                            string bakFile = CommonMethods.Instance.GetBak(srcFile);
                            if (File.Exists(bakFile))
                            {
                                Loggers.LogForCommonMessage.info(string.Format("Delete bak image: {0}", bakFile), strLogSource);
                                File.Delete(bakFile);
                            }
                            else
                            {
                                Loggers.LogForCommonMessage.warn(string.Format("Bak image not exist: {0}", bakFile), strLogSource);
                            }

                            string iconFile = CommonMethods.Instance.GetIcon(srcFile, false);
                            if (File.Exists(iconFile))
                            {
                                Loggers.LogForCommonMessage.info(string.Format("Delete icon image: {0}", iconFile), strLogSource);
                                File.Delete(iconFile);
                            }
                            else
                            {
                                Loggers.LogForCommonMessage.warn(string.Format("Icon image not exist: {0}", iconFile), strLogSource);
                            }

                            // gsp file.
                            string gspFile = CommonMethods.Instance.GetGsps(srcFile);
                            if (File.Exists(gspFile))
                            {
                                Loggers.LogForCommonMessage.info(string.Format("Delete gsp file: {0}", gspFile), strLogSource);
                                File.Delete(gspFile);
                            }

                            // org file .
                            string OrgFile = CommonMethods.Instance.GetOrg(srcFile);
                            if (File.Exists(OrgFile))
                            {
                                Loggers.LogForCommonMessage.info(string.Format("Delete org file: {0}", OrgFile), strLogSource);
                                File.Delete(OrgFile);
                            }

                            // The processed image and its sibling files are removed only when the
                            // processed image itself still exists.
                            if (File.Exists(srcFile))
                            {
                                Loggers.LogForCommonMessage.info(string.Format("Delete processed image: {0}", srcFile), strLogSource);
                                File.Delete(srcFile);

                                // The second-capture file sits next to the image, with M appended
                                // before a .dcm extension. For example, img.dcm gives imgM.dcm.
                                string secondFile = srcFile.Substring(0, srcFile.LastIndexOf('.')) + "M.dcm";
                                if (File.Exists(secondFile))
                                {
                                    Loggers.LogForCommonMessage.info(string.Format("Delete secondcapture image: {0}", secondFile), strLogSource);
                                    File.Delete(secondFile);
                                }

                                // The backup copy inserts .1 before the original extension. For
                                // example, img.dcm gives img.1.dcm.
                                string backupFile = srcFile.Substring(0, srcFile.LastIndexOf('.')) + ".1" + Path.GetExtension(srcFile);
                                if (File.Exists(backupFile))
                                {
                                    Loggers.LogForCommonMessage.info(string.Format("Delete backup image: {0}", backupFile), strLogSource);
                                    File.Delete(backupFile);
                                }

                                // SRd
                                string srFile = "SRd." + srcFile;
                                if (File.Exists(srFile))
                                {
                                    Loggers.LogForCommonMessage.info(string.Format("Delete RDSR File: {0}", srFile), strLogSource);
                                    File.Delete(srFile);
                                }
                            }
                            else
                            {
                                Loggers.LogForCommonMessage.warn(string.Format("Processed image not exist: {0}", srcFile), strLogSource);
                            }
                        }
                    }
                }

                Loggers.LogForCommonMessage.debug(string.Format("Delete ppacs study: StudyInstanceUID({0})", work.StudyInstanceUID), strLogSource);
                // After the local files, the PACS study is deleted and empty folders are removed.
                // The result of the PACS delete is not checked, and the local work record is not
                // deleted here.
                DeletePacsStudy(work);

                DeleteImageStorageDirectory(work);

                // True means the study was unlocked and the deletion steps ran, not that every
                // file or PACS delete succeeded.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 移除影像目录
        /// </summary>
        /// <param name="work"></param>
        public void DeleteImageStorageDirectory(BELROREL_WORK work)
        {
            try
            {
                // The folder layout is the PPACS image root, then the admitting date as yyyyMMdd,
                // then the PatientID.
                string studyDate = work.AdmittingTime.ToString("yyyyMMdd");
                string studyPID = work.PatientID;

                string studyDDPath = Path.Combine(WorkFlow.Instance.PPacsImagePath, studyDate) + Path.DirectorySeparatorChar;
                string studyPatPath = Path.Combine(studyDDPath, studyPID);

                // The patient folder is removed only if it has no files or subfolders left.
                if (System.IO.Directory.Exists(studyPatPath)
                    && System.IO.Directory.GetDirectories(studyPatPath).Length == 0
                    && System.IO.Directory.GetFiles(studyPatPath).Length == 0)
                {
                    System.IO.Directory.Delete(studyPatPath);
                }

                // The date folder is checked after the patient folder, so removing an emptied
                // patient folder can leave the date folder empty and let it go too.
                if (System.IO.Directory.Exists(studyDDPath)
                    && System.IO.Directory.GetDirectories(studyDDPath).Length == 0
                    && System.IO.Directory.GetFiles(studyDDPath).Length == 0)
                {
                    System.IO.Directory.Delete(studyDDPath);
                }
            }
            catch (System.Exception ex)
            {
                // Any I/O error is logged and swallowed; cleanup failures never reach the caller.
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// 查找与指定工作单属于同一病人的工作单
        /// </summary>
        /// <param name="one"></param>
        /// <param name="pool"></param>
        /// <returns></returns>
        public IEnumerable<BELROREL_WORK> GetWorksOfSamePatient(BELROREL_WORK one, IEnumerable<BELROREL_WORK> pool)
        {
            // Works belong to the same patient only when both PatientName and PatientID are equal.
            // The filter is lazy and runs each time the result is enumerated.
            return pool.Where(w => w.PatientName == one.PatientName && w.PatientID == one.PatientID);
        }

        /// <summary>
        /// 判断一组工作单是否属于同一个人
        /// 规则：如果第一个工作单的Reserve1是Stitch，返回true；否则，只有当这些工作单都属于同一病人时，返回true，否则返回false；
        /// </summary>
        /// <param name="pool"></param>
        /// <returns></returns>
        public bool IsWorksOfSamePatient(IEnumerable<BELROREL_WORK> pool)
        {
            // The pool is materialised once so it is not enumerated twice.
            List<BELROREL_WORK> s = pool.ToList();
            BELROREL_WORK first = s[0];
            // A first work whose Reserve1 is STITCH, in any case, accepts the whole group without
            // comparing patients.
            if (first.Reserve1.ToUpper() == "STITCH")
                return true;
            // Otherwise every work must match the first on both PatientName and PatientID.
            return s.All(w => w.PatientName == first.PatientName && w.PatientID == first.PatientID);
        }

        /// <summary>
        /// Sorts the configured worklist columns in place, so the shared configuration object stays
        /// sorted, then lazily returns only the columns marked as used.
        /// </summary>
        public IEnumerable<ColumnHeaderInfo> GetWorkHeadersForListView()
        {
            ColumnHeaders columnHeaders = ConfigManager.WorklistColumnConf;
            columnHeaders.ColumnHeaderSet.Sort();
            return columnHeaders.ColumnHeaderSet.Where(c => (c.Used).Ex_IsTrue());
        }

        /// <summary>
        /// Same as the main column list, but for the extended worklist column configuration.
        /// </summary>
        public IEnumerable<ColumnHeaderInfo> GetWorkHeadersExForListView()
        {
            ColumnHeaders columnHeaders = ConfigManager.WorklistColumnExConf;
            columnHeaders.ColumnHeaderSet.Sort();
            return columnHeaders.ColumnHeaderSet.Where(c => c.Used.Ex_IsTrue());
        }

        #endregion

        #region Fields

        /// <summary>
        /// 数据模型层名称
        /// </summary>
        public static readonly string NAME = "WorklistProxy";

        /// <summary>
        /// 当前日志的名称
        /// </summary>
        private readonly string strLogSource;

        /// <summary>
        /// 当前自动添加工作单的顺序号
        /// </summary>
        private static int m_nAccessionNumbOrder;

        /// <summary>
        /// 当前自动添加工作单的顺序号
        /// </summary>
        private int m_nCount;

        /// <summary>
        /// 存放worklist中的唯一性标识，避免重复
        /// </summary>
        private List<string> m_WorkIdentityIndexList;

        #endregion
    }
}
