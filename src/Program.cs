using System;
using System.IO;
using System.Windows.Forms;
using Belrorel.Library.CommonLib.Framework.MessageExchange;
using Belrorel.Library.CommonLib.Framework.PlugIn;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.MVC.UI;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// The console's start: settings, licence check, facade, main window, user, servers, first
    /// screen; on close the servers stop.
    /// </summary>
    public static class Program
    {
        private const string strLogSource = "Program";
        private static bool s_LicenceMonitorStarted;

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmMain main = Start();
            main.FormClosed += (s, e) => WorkFlow.Instance.StopServer();
            Application.Run(main);
        }

        /// <summary>
        /// Everything Main does before the message loop; returns the main window with the first
        /// screen shown.
        /// </summary>
        public static frmMain Start()
        {
            Loggers.LogForWorkFlow.info("Start console", strLogSource);
            string confPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf") + Path.DirectorySeparatorChar;
            ConfigManager.SetAPPPath(confPath);
            PlugInScreenLayoutContext.Instance.Load(confPath + "ScreenLayout.xml");
            string pluginId = ConfigManager.WorkFlowConfig["PluginId"];
            PlugInContext.Instance.Register(pluginId, new WorkflowPlugin());
            MessageExchangeContext.Instance.SetAOP(new AOPConfig { pluginid = pluginId });

            int keyState = CustomDogCheck.Instance.VerifyKey();
            Loggers.LogForDogCheck.info(string.Format("VerifyKey: {0}", keyState), strLogSource);

            // The proxies must be registered before WorkFlow.Instance first looks them up.
            MyFacade.getInstance();
            // The console's variant (Standard, Siemens, Simp, DEL) picks the add-protocol dialog;
            // DEL also takes the DEL_ calls of the agents.
            if (ConfigManager.SystemConfig["Console_Variant"] == "DEL")
            {
                WorkFlow.Instance.CurrentVersionT = VersionType.DEL;
            }
            frmMain main = new frmMain();
            WorkFlow.MainForm = main;
            // The licence monitor runs once for the process (its thread can't start twice), also
            // when the program is started again in one process, as the tests do.
            if (!s_LicenceMonitorStarted)
            {
                s_LicenceMonitorStarted = true;
                DogMoniterTask.Instance.BtnClick += obj => WorkFlow.MainForm.BeginInvoke(new Action(WorkFlow.MainForm.Activate));
                DogMoniterTask.Instance.Start();
            }

            SystemAgent systemAgent = new SystemAgent();
            systemAgent.Init();
            Splasher.ShowSplash(systemAgent);
            // Listing the users creates the manager account on an empty database.
            ((UserProxy)MyFacade.getInstance().RetrieveProxy(UserProxy.NAME)).GetAllUsers();
            WorkFlow.Instance.LoadDefaultUser();
            WorkFlow.Instance.HandleWnd = main.Handle;
            WorkFlow.Instance.InitServer();
            systemAgent.Dispose();
            Splasher.CloseSplash();

            Application.AddMessageFilter(new MessageFilter());
            main.Show();
            MessageExchange.NextStep("Start", WorkFlow.CurrentState);
            return main;
        }
    }
}
