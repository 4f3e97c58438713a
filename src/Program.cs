using System;
using System.IO;
using System.Windows.Forms;
using Belrorel.Library.CommonLib.Framework.MessageExchange;
using Belrorel.Library.CommonLib.Framework.PlugIn;
using Belrorel.Library.CommonLib.Framework.Settings;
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

        /// <summary>
        /// The licence monitor and the card reader run once a process, however often it starts
        /// the console (the tests start it once a test).
        /// </summary>
        private static bool m_Started;

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmMain main = Start();
            main.FormClosed += (s, e) =>
            {
                WorkFlow.Instance.StopServer();
                BanShortcuts.HookClear();
            };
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
            bool firstStart = !m_Started;
            m_Started = true;
            if (firstStart)
            {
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
            // The ID-card reader (where the settings enable it) sends the cards it reads to the
            // New Patient screen.
            if (firstStart)
            {
                ((Card2Proxy)MyFacade.getInstance().RetrieveProxy(Card2Proxy.NAME)).Init();
            }
            systemAgent.Dispose();
            Splasher.CloseSplash();

            // The Windows keyboard hook keeps Alt+Tab, the Windows keys and the like from leaving
            // the console; where there is no user32 (Mono) it can't be set, which is logged.
            try
            {
                BanShortcuts.HookStart();
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
            // The message filter writes the user's clicks, keys and inputs to the operation log
            // when the settings ask for it.
            SettingContext.Instance["LogOperation"] = ConfigManager.SystemConfig["LogOperation"];
            Application.AddMessageFilter(new MessageFilter());
            main.Show();
            MessageExchange.NextStep("Start", WorkFlow.CurrentState);
            return main;
        }
    }
}
