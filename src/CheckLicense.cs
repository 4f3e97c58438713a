/*
 * Wraps one KeyVerify dongle object in a lazily created singleton and turns its raw results into
 * log entries, system log records, integer status codes and DogCheck objects. InitKeyVerify runs
 * the dongle setup, maps its return code to -1, 0 or 1, and on 0 or 1 decrements the WORKLIST,
 * MPPS, PACS and PRINTER counters. The feature methods each pass a fixed ID and type pair to
 * Verify, which parses the pipe-separated text the dongle returns into a DogCheck. A failure event
 * raised by KeyVerify is handled here by turning off the workflow's actual expose mode flag and
 * showing an alert. Every caller shares the one KeyVerify reached through Instance.
 */
using System;
using System.Linq;
using CLILib;
using System.Windows.Forms;
using Belrorel.Audit;

namespace Belrorel.Library.MVC
{
    public class CheckLicense
    {
        /// <summary>
        /// Source tag passed with every LogForDogCheck entry this class writes.
        /// </summary>
        private const string strLogSource = "DROC.CheckLicense";

        /// <summary>
        /// Single KeyVerify used by all calls; its DogIllegalOrError event is wired once, in the
        /// constructor.
        /// </summary>
        private readonly KeyVerify verify;
        /// <summary>
        /// Set on the first read of Instance and reused afterwards; creation is guarded by padlock.
        /// </summary>
        private static CheckLicense _instance = null;

        /// <summary>
        /// Private so Instance is the only way to get an object, which keeps one KeyVerify and one
        /// event subscription per process.
        /// </summary>
        private CheckLicense()
        {
            this.verify = new KeyVerify();
            this.verify.DogIllegalOrError += Verify_DogIllegalOrError;
        }

        /// <summary>
        /// 進行授權狗驗證初始化
        /// </summary>
        /// <returns></returns>
        public int InitKeyVerify()
        {
            // Passes 1 to KeyVerify.InitKeyVerify, then narrows the raw codes to three results: -1
            // for -1, -4, -5 and -6; 0 for -2, -3 and -7; 1 for 0, 1 and 2. Only codes -1, -7, 1
            // and 2 also write a system log record.
            int dwRet = verify.InitKeyVerify(1);
            // Any code the switch does not list, for example -8 or 3, logs nothing and returns
            // this -1.
            int nRetResult = -1;

            switch (dwRet)
            {
                case -1:
                    Loggers.LogForDogCheck.error("Verify dongle: no key", strLogSource);
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("01030001", "Dongle not available", "Dongle not available", null, null, null));
                    nRetResult = -1;
                    break;
                case -2:
                    Loggers.LogForDogCheck.error("Verify dongle: read error", strLogSource);
                    nRetResult = 0;
                    break;
                case -3:
                    Loggers.LogForDogCheck.error("Verify dongle: write error", strLogSource);
                    nRetResult = 0;
                    break;
                case -4:
                    Loggers.LogForDogCheck.error("Verify dongle: not define", strLogSource);
                    nRetResult = -1;
                    break;
                case -5:
                    Loggers.LogForDogCheck.error("Verify dongle: not match", strLogSource);
                    nRetResult = -1;
                    break;
                case -6:
                    Loggers.LogForDogCheck.error("Verify dongle: not support", strLogSource);
                    nRetResult = -1;
                    break;
                case -7:
                    Loggers.LogForDogCheck.error("Verify dongle: date invalid", strLogSource);
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("01030002", "Dongle date invalid", "Dongle date invalid", null, null, null));
                    nRetResult = 0;
                    break;
                case 0:
                    Loggers.LogForDogCheck.info("Verify dongle: current ok", strLogSource);
                    nRetResult = 1;
                    break;
                case 1:
                    Loggers.LogForDogCheck.info("Verify dongle: key ok", strLogSource);
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("01050001", "Dongle key ok", "Dongle key ok", null, null, null));
                    nRetResult = 1;
                    break;
                case 2:
                    Loggers.LogForDogCheck.info("Verify dongle: date valid", strLogSource);
                    BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("01050002", "Dongle date valid", "Dongle date valid", null, null, null));
                    nRetResult = 1;
                    break;
            }

            // Counters are decremented for results 0 and 1 but not -1, so a read error or an
            // invalid date still decrements. DecCounterDROC is not called here, and the decrement
            // return values are ignored.
            if (nRetResult == 0 || nRetResult == 1)
            {
                this.DecCounterWORKLIST();
                this.DecCounterMPPS();
                this.DecCounterPACS();
                this.DecCounterPRINTER();
            }

            return nRetResult;
        }

        /// <summary>
        /// 獲取類的實例
        /// </summary>
        public static CheckLicense Instance
        {
            get
            {
                // First check skips the lock once the instance exists.
                if (_instance == null)
                {
                    lock (padlock)
                    {

                        // Second check inside the lock stops two threads that both passed the
                        // first check from each building an object with its own KeyVerify and
                        // subscription.
                        if (_instance == null)
                            return _instance = new CheckLicense();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Static readonly so every thread locks the same object.
        /// </summary>
        private static readonly object padlock = new object();

        // 狗非法或資料讀寫錯誤
        private void Verify_DogIllegalOrError(string msg)
        {
            // Exact, case-sensitive match against eight messages; anything else, including null,
            // falls to default and is ignored.
            switch (msg)
            {
                case "1@NO KEY":
                case "2@READ ERROR":
                case "3@WRITE ERROR":
                case "4@NO DEFINE":
                case "5@NOT MATCH":
                case "6@NOT SUPPORTED":
                case "7@DATE INVALID":
                case "8@UNKNOW":
                    // Clears the shared workflow flag before logging and before the modal
                    // MessageBox, which waits until the user closes it.
                    WorkFlow.Instance.bAllowToActualExposeMode = false;
                    Loggers.LogForDogCheck.error(string.Format("Dongle illegal message: {0}", msg), strLogSource);
                    MessageBox.Show(ConfigManager.DROCUMResource["CheckLicense_DogCheck_ExpiredOrError"], ConfigManager.DROCUMResource["MessageBox_DROC_Alert"]);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 檢查授權功能
        /// </summary>
        /// <returns></returns>
        public bool IsUnlimitedUsage()
        {
            // Calls the dongle directly with ID 0 and type 1 rather than through Verify, so the
            // return code is discarded and only the raw text is searched for the substring; empty
            // text gives false.
            string data = "";
            verify.Verify(0, 1, ref data);

            bool isUnlimited = data.Contains("|FUNC@ACTIVE"); // 校驗 DROC 主授權

            // Logs the raw dongle text alongside the result.
            Loggers.LogForDogCheck.info(string.Format("Is unlimited usage: {0} ({1})", isUnlimited, data), strLogSource);

            return isUnlimited;
        }

        public string GetEndDate()
        {
            // Verify returns null when the dongle gives no text or an exception occurs; the caller
            // then gets an empty string instead of null.
            var data = Verify(0, 4); // 校驗 DROC 主授權 Remain 時間

            return data != null ? data.EndDate : "";
        }

        /// <summary>
        /// 查訪授權管理狗，公司GRID功能數量
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyGRID()
        {
            // The GRID, UMC, REPORT, FPDNUM, VER, DE, ADPRINT and FPD checks all use type 8 and
            // differ only in ID, running from 11 down to 6.
            int nID = 11; //目錄一ID
            int nType = 8;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 查訪授權管理狗，公司UMC功能數量
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyUMC()
        {
            int nID = 12; //目錄一ID
            int nType = 8;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 查訪授權管理狗，公司REPORT功能數量
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyREPORT()
        {
            int nID = 13; //目錄一ID
            int nType = 8;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 查訪授權管理狗，FPD計次功能數量
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyFPDNUM()
        {
            int nID = 10; //目錄一ID
            int nType = 8;

            return Verify(nID, nType);
        }


        /// <summary>
        /// 查訪授權管理狗，操作平台是否具備建置授權任務
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyVER()
        {
            int nID = 9; //目錄一ID
            int nType = 8;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 查訪授權管理狗，Dose Editing
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyDE()
        {
            int nID = 8; //目錄一ID
            int nType = 8;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 查訪授權管理狗，操作平台是否具備列印故障排除任務
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyADPRINT()
        {
            int nID = 7; //目錄一ID
            int nType = 8;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 查訪授權管理狗，操作平台是否具備FPD擷取任務
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyFPD()
        {
            int nID = 6; //目錄一ID
            int nType = 8;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 查訪授權管理狗，SpetialFunction
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifySTITCH()
        {
            // IDs 5 through 1 (STITCH, MPPS, PRINTER, PACS, WORKLIST) are all queried with type 3.
            int nID = 5; //目錄一ID
            int nType = 3;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 操作平台，MPPS授權數量遞減
        /// </summary>
        /// <returns></returns>
        public int DecCounterMPPS()
        {
            int nID = 4; //目錄一ID

            // Returns KeyVerify's DecCounter result unchanged; the MPPS check and decrement share
            // ID 4.
            return verify.DecCounter(nID);
        }

        /// <summary>
        /// 查訪授權管理狗，MPPS授權數量
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyMPPS()
        {
            int nID = 4; //目錄一ID
            int nType = 3;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 操作平台，PRINTER授權數量遞減
        /// </summary>
        /// <returns></returns>
        public int DecCounterPRINTER()
        {
            int nID = 3; //目錄一ID

            return verify.DecCounter(nID);
        }

        /// <summary>
        /// 查訪授權管理狗，PRINTER授權數量
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyPRINTER()
        {
            int nID = 3; //目錄一ID
            int nType = 3;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 操作平台，PACS授權數量遞減
        /// </summary>
        /// <returns></returns>
        public int DecCounterPACS()
        {
            int nID = 2; //目錄一ID

            return verify.DecCounter(nID);
        }

        /// <summary>
        /// 查訪授權管理狗，PACS授權數量
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyPACS()
        {
            int nID = 2; //目錄一ID
            int nType = 3;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 操作平台，WORKLIST授權數量遞減
        /// </summary>
        /// <returns></returns>
        public int DecCounterWORKLIST()
        {
            int nID = 1; //目錄一ID

            return verify.DecCounter(nID);
        }

        /// <summary>
        /// 查訪授權管理狗，WORKLIST授權數量
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck VerifyWORKLIST()
        {
            int nID = 1; //目錄一ID
            int nType = 3;

            return Verify(nID, nType);
        }

        /// <summary>
        /// 操作平台，授權數量遞減
        /// </summary>
        /// <returns></returns>
        public int DecCounterDROC()
        {
            // ID 0 is also the one IsUnlimitedUsage and GetEndDate query; InitKeyVerify does not
            // decrement it.
            int nID = 0; //目錄一ID

            return verify.DecCounter(nID);
        }

        /// <summary>
        /// 查訪授權管理狗
        /// </summary>
        /// <returns>是否有授權</returns>
        public DogCheck Verify(int nID, int nType)
        {
            // Any exception from the dongle call or the parsing is logged and turned into null, so
            // callers must handle null as well as a DogCheck with default fields.
            try
            {
                string data = "";
                int rt = verify.Verify(nID, nType, ref data);

                // No text means no DogCheck, even when rt carries a code.
                if (string.IsNullOrEmpty(data)) return null;

                var arr = data.Split('|');
                if (arr.Length == 0) return null;

                // rt is kept as ReturnValue whatever its value; fields absent from the text keep
                // DogCheck's defaults.
                DogCheck check = new DogCheck() { ReturnValue = rt };

                // Each segment is matched by substring in the order FUNC@, TIMES@, ENDDATE@,
                // DATA@, and the first match wins; a later segment with the same tag overwrites an
                // earlier one. For "FUNC@VALID|TIMES@12" this gives FuncValid true, Times 12, and
                // empty EndDate and Data.
                foreach (var dataitem in arr)
                {
                    if (dataitem.IndexOf("FUNC@") >= 0)
                    {
                        // Only the exact text VALID after the prefix counts; any other value, such
                        // as ACTIVE, sets false.
                        check.FuncValid = dataitem.Replace("FUNC@", "") == "VALID";
                    }
                    else if (dataitem.IndexOf("TIMES@") >= 0)
                    {
                        var tmp = dataitem.Replace("TIMES@", "");
                        // A non-numeric count leaves Times at 0, since TryParse writes 0 on
                        // failure.
                        int.TryParse(tmp, out check.Times);
                    }
                    else if (dataitem.IndexOf("ENDDATE@") >= 0)
                    {
                        check.EndDate = dataitem.Replace("ENDDATE@", "");
                    }
                    else if (dataitem.IndexOf("DATA@") >= 0)
                    {
                        // Trailing NUL characters are stripped from the data payload.
                        check.Data = dataitem.Replace("DATA@", "").TrimEnd(new char[] { '\0' });
                    }
                }

                return check;
            }
            catch (Exception error)
            {
                Loggers.LogForDogCheck.error(error.ToString(), strLogSource);
                return null;
            }
        }
    }

    /// <summary>
    /// Plain result holder filled by Verify; its defaults stand for absent fields: empty strings,
    /// false and 0.
    /// </summary>
    public class DogCheck
    {
        public string EndDate = "";
        public bool FuncValid = false;
        public int Times = 0;
        /// <summary>
        /// Raw return code from KeyVerify.Verify.
        /// </summary>
        public int ReturnValue = 0;
        public string Data = "";
    }
}
