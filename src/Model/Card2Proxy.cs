/*
 * Turns ID-card reads into patient records and broadcasts each one as an NT_CARD2_PERSONMSG
 * notification carrying a BELROREL_WORK. Init, when enabled by config, launches the external
 * CardReader.exe and listens on a private message queue for four-field string arrays sent to it.
 * ScanCard2 holds a polling path that opens the reader, reads into the shared _person struct,
 * notifies and closes every two seconds while _enable, set by Enable and Disable, is true. Both
 * paths share ConvertBirthday and ConvertSex to normalise the card fields.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using PureMVC.Patterns;
using Belrorel.Library.CommonLib.UIControl;

namespace Belrorel.Library.MVC.Model
{
    public class Card2Proxy : Proxy
    {
        #region Field

// ReSharper disable InconsistentNaming
        public static readonly string NAME = "Card2Proxy";
// ReSharper restore InconsistentNaming

        private const string LOG_TAG = "Card2";
        
        /// <summary>
        /// Filled in place by Card2.GetPersonMsgW through a ref argument and read by ScanCard2
        /// right after.
        /// </summary>
        private Card2.PERSONINFOW _person;
        /// <summary>
        /// Polled by ScanCard2; while false the loop only sleeps.
        /// </summary>
        private bool _enable;
        private MSMQListener _msmqListener;
        #endregion

        #region Constructors

        public Card2Proxy()
            : base(NAME)
        {
            _person = new Card2.PERSONINFOW();
        }

        #endregion

        #region Methods

        public void Init()
        {
            // 初始化身份证读卡器
            if(ConfigManager.SystemConfig["NewPatient_Enabled_CardReader"].Ex_IsYes() == false)
                return;

            var cardConfigFile = Path.Combine(Application.StartupPath, "CardReader", "CardReader.exe");
            if (File.Exists(cardConfigFile) == false)
                return;

            var info = new ProcessStartInfo(cardConfigFile);
            Process.Start(info);

            Loggers.LogForCard2Proxy.debug("------------- Init ------------", LOG_TAG);

            // The queue path starts with ".", so the listener reads a private queue on the local
            // machine.
            _msmqListener = new MSMQListener(@".\Private$\DROC.CARDREADER");
            _msmqListener.OnMessageReceiveCompleted += (label, body) =>
                {
                    // Messages with no label, a body that is not a string array, or an array of
                    // any length other than four are dropped silently.
                    if (string.IsNullOrEmpty(label))
                        return;

                    var patientInfo = body as string[];
                    if (patientInfo == null)
                        return;
                    if (patientInfo.Length != 4)
                        return;

                    // 发出通知
                    if (string.IsNullOrEmpty(patientInfo[1]) == false)
                    {
                        DateTime dob;
                        var work = new BELROREL_WORK()
                        {
                            PatientName = patientInfo[0],
                            PatientID = patientInfo[1],
                            PatientDOB = DateTime.TryParse(patientInfo[2], out dob) ? dob : this.ConvertBirthday(patientInfo[2]),
                            PatientSex = this.ConvertSex(patientInfo[3])
                        };

                        Loggers.LogForCard2Proxy.debug("PersonMsg: " + _person.cardId, LOG_TAG);
                        MyFacade.getInstance().SendNotification(HW_NotificationType.NT_CARD2_PERSONMSG, work);
                    }
                };

            _msmqListener.Start();
        }

        public void Enable()
        {
            _enable = true;
        }

        public void Disable()
        {
            _enable = false;
        }

        public void Exit()
        {
        }

        private void ScanCard2()
        {
            while (true)
            {
                // While disabled, the loop checks again every two seconds without touching the
                // reader.
                if (_enable == false)
                {
                    Thread.Sleep(2000);
                    continue;
                }

                // The reader is opened and closed around every read; failures in each step are
                // logged and swallowed, so the loop keeps running.
                OpenCardReader();
                GetPersonMsg();

                if (string.IsNullOrEmpty(_person.cardId) == false)
                {
                    var work = new BELROREL_WORK()
                    {
                        PatientName = _person.name,
                        PatientID = _person.cardId,
                        PatientDOB = this.ConvertBirthday(_person.birthday),
                        PatientSex = this.ConvertSex(_person.sexCode)
                    };

                    Loggers.LogForCard2Proxy.debug("PersonMsg: " + _person.cardId, LOG_TAG);
                    MyFacade.getInstance().SendNotification(HW_NotificationType.NT_CARD2_PERSONMSG, work);
                }

                CloseCardReader();

                Thread.Sleep(2000);
            }
        }

        private void OpenCardReader()
        {
            try
            {
                Loggers.LogForCard2Proxy.debug(String.Format("OpenCardReader({0}, {1}, {2})", 0, 2, 115200), LOG_TAG);

                int result = Card2.OpenCardReader(0, 2, 115200);

                Loggers.LogForCard2Proxy.debug("Result: " + result, LOG_TAG);

                //获取最新的错误信息
                var error = new StringBuilder(32);
                // The error text buffer holds 32 characters, and the latest error is logged even
                // after a successful call.
                Card2.GetErrorTextW(error, 32);
                Loggers.LogForCard2Proxy.debug("ErrorText: " + error, LOG_TAG);
            }
            catch (Exception ex)
            {
                Loggers.LogForCard2Proxy.error("OpenCardReader error: " + ex.ToString(), LOG_TAG);
            }
        }

        private void GetPersonMsg()
        {
            try
            {
                Loggers.LogForCard2Proxy.debug("GetPersonMsgW", LOG_TAG);

                int result = Card2.GetPersonMsgW(ref _person, "");

                Loggers.LogForCard2Proxy.debug("Result: " + result, LOG_TAG);

                //获取最新的错误信息
                var error = new StringBuilder(32);
                Card2.GetErrorTextW(error, 32);
                Loggers.LogForCard2Proxy.debug("ErrorText: " + error, LOG_TAG);
            }
            catch (Exception ex)
            {
                Loggers.LogForCard2Proxy.error("GetPersonMsgW error: " + ex.ToString(), LOG_TAG);
            }
        }

        private void CloseCardReader()
        {
            try
            {
                Loggers.LogForCard2Proxy.debug("CloseCardReader", LOG_TAG);

                int result = Card2.CloseCardReader();

                Loggers.LogForCard2Proxy.debug("Result: " + result, LOG_TAG);

                //获取最新的错误信息
                var error = new StringBuilder(32);
                Card2.GetErrorTextW(error, 32);
                Loggers.LogForCard2Proxy.debug("ErrorText: " + error, LOG_TAG);
            }
            catch (Exception ex)
            {
                Loggers.LogForCard2Proxy.error("CloseCardReader error: " + ex.ToString(), LOG_TAG);
            }
        }

        private DateTime ConvertBirthday(string birthday)
        {
            try
            {
                // Expects the year in the first four characters, the month in the next two and the
                // day in the two after that; text that is too short, non-numeric or out of range
                // falls back to the current time.
                return new DateTime(
                    Convert.ToInt32(birthday.Substring(0, 4)),
                    Convert.ToInt32(birthday.Substring(4, 2)),
                    Convert.ToInt32(birthday.Substring(6, 2)));
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }

        private string ConvertSex(string sexCode)
        {
            // "1" maps to "M" and "2" to "F"; anything else, null included, gives "O".
            switch (sexCode)
            {
                case "1":
                    return "M";
                case "2":
                    return "F";
                default:
                    return "O";
            }
        }

        #endregion
    }
}
