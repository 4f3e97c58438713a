/*
 * Launches an external report program and exchanges messages with it over local private MSMQ
 * queues. A lazily created single instance owns a listener that is started in the private
 * constructor. StartupReport starts the program if no process with its name is running, sends it
 * localized strings, and then sends the study to load. Status replies from the program arrive on
 * the listener and are passed to the worklist proxy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.MVC.Model;


namespace Belrorel.Library.MVC
{
    public class ReportAgent
    {
        #region const member

        private const string StrLogSource = "DROC.Report";

        #endregion

        #region static public member

        /// <summary>
        /// Created on first access; creating it also starts the shared listener.
        /// </summary>
        public static ReportAgent Instance
        {
            get { return _instance ?? (_instance = new ReportAgent()); }
        }

        #endregion

        #region public method

        public void StartupReport(string studyInstanceUid, int style = 4, string doctorName = null)
        {
            try
            {
                // The caller's style is always replaced: a parse failure leaves it at 0.
                int.TryParse(ConfigManager.SystemConfig["Output_Report_Style"].ToString().Trim(), out style);

                // When a matching process already runs, only the load message below is sent.
                if (Process.GetProcessesByName(StrLogSource).Length <= 0)
                {

                    string bounds=ConfigManager.SystemConfig["Output_Report_Bounds"];
                    Loggers.LogForWorkFlow.info(string.Format("Report bounds: {0}", bounds), StrLogSource);
                    // Bounds must hold at least four comma-separated parts, such as "0,0,800,600";
                    // fewer makes the indexing below throw, which the catch only logs.
                    string[] ss = bounds.Split(',');
                    // Arguments carry seven comma-separated values: the main form handle (zero
                    // without a form), the four bounds, the style, and the doctor name, falling
                    // back to the current user's name.
                    var process = new Process
                                      {
                                          StartInfo =
                                              {
                                                  FileName = Path.Combine(WorkFlow.Instance.AppStartPath, "Report", StrLogSource + ".exe"),
                                                  Arguments = string.Format("{0},{1},{2},{3},{4},{5},{6}",
                                                  WorkFlow.MainForm==null?IntPtr.Zero:WorkFlow.MainForm.Handle,
                                                  ss[0],ss[1],ss[2],ss[3],style,string.IsNullOrEmpty(doctorName)?WorkFlow.Instance.CurrentUser.Username:doctorName)
                                              }
                                      };
                    Loggers.LogForWorkFlow.info("Startup report...", StrLogSource);
                    process.Start();

                    // Sent only right after a launch, so an already running program keeps the
                    // strings it received at its own start.
                    var dataResource=new AppSettingClass
                        {
                            data = new Data[]
                                       {
                                           new Data
                                               {
                                                   key = "Report_Lbl_Title",
                                                   value = ConfigManager.DROCUMResource["Report_Lbl_Title"]
                                               },
                                            new Data
                                            {
                                                key="Report_Btn_Minimize",
                                                value = ConfigManager.DROCUMResource["Report_Btn_Minimize"]
                                            }
                                       }
                        };
                    
                    MSMQSender.Send(".\\Private$\\DROC.REPORT", "DROC_REPORT_RESOURCE", dataResource);
                }
                // Sent on every call, whether or not a launch happened.
                MSMQSender.Send(".\\Private$\\DROC.REPORT","DROC_REPORT_LOADINFO",studyInstanceUid);
            }
            catch(Exception ex)
            {
                // Errors are logged, not rethrown; a failure earlier in the block means no load
                // message is sent.
                Loggers.LogForException.error(ex.ToString(), StrLogSource);
            }
        }

        /// <summary>
        /// Stops only the listener and leaves the report program running; this class never restarts
        /// the listener.
        /// </summary>
        public void StopReport()
        {
            if (_msmqListener != null)
            {
                _msmqListener.Stop();
            }
        }

        #endregion

        #region private method

        private ReportAgent()
        {
            _msmqListener = new MSMQListener(".\\Private$\\DROC.REPORTSHELL");
            // Messages are dispatched by label, and labels other than the status label are
            // ignored.
            _msmqListener.OnMessageReceiveCompleted += (label, body) =>
                                                           {
                                                               if (string.IsNullOrEmpty(label)) return;
                                                               switch (label)
                                                               {
                                                                   case "DROC_REPORTSHELL_REPORTSTATUS":
                                                                       UpdateReportStatus(body);
                                                                       break;
                                                               }
                                                           };
            _msmqListener.Start();

        }



        private void UpdateReportStatus(object body)
        {
            try
            {
                // The body must be "uid,status", for example "1.2.3,Final", giving strinfos[0] =
                // "1.2.3"; a body without a comma throws and is logged.
                string[] strinfos=body.ToString().Split(',');
                var proxy=MyFacade.getInstance().RetrieveProxy(WorklistProxy.NAME) as WorklistProxy;
                // Without a registered worklist proxy, the status update is dropped without a log
                // entry.
                if(proxy!=null)
                {
                    Loggers.LogForWorkFlow.info(string.Format("Update report status: StudyInstanceUid({0}), ReportStatus({1})",strinfos[0],strinfos[1]), StrLogSource);
                    proxy.UpdateWorkReportStatus(strinfos[0], strinfos[1]);
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(),StrLogSource);
            }
        }

        #endregion

        #region private member

        private static ReportAgent _instance;
        /// <summary>
        /// Static but assigned in the instance constructor, so it belongs to the single instance.
        /// </summary>
        private static MSMQListener _msmqListener;

        #endregion
    }
}
