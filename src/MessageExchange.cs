/*
 * Routes workflow steps. NextStep builds a command name from two screen keys, drops repeats, and
 * makes sure the target screen's child form exists. It then passes the command to the plug-in
 * executor that StartWorkflow looked up. Until StartWorkflow runs, transitions still load forms
 * but reach no plug-in.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Belrorel.Library.CommonLib.Framework.PlugIn;
using Belrorel.Library.CommonLib.Framework.MessageExchange;
using Belrorel.Library.MVC.UI;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// 消息请求
    /// 统一为 [OnFromTo]
    /// </summary>
    public class MessageExchange
    {
        /// <summary>
        /// The last fromKey accepted, shared by all calls to NextStep.
        /// </summary>
        private static string _skipTag = string.Empty;
        private static IPlugExecutor _plug;

        /// <summary>
        /// 启动插件工作流
        /// </summary>
        public static void StartWorkflow()
        {
            //构造插件
            _plug = (IPlugExecutor)PlugInContext.Instance[MessageExchangeContext.Instance.GetAOP().pluginid];
        }

        /// <summary>
        /// 执行切换
        /// </summary>
        /// <param name="fromKey"></param>
        /// <param name="toKey"></param>
        /// <param name="body"></param>
        public static void NextStep(string fromKey, string toKey, object body = null)
        {
            // For example, fromKey Worklist and toKey Exam give OnWorklistToExam.
            string command = "On" + fromKey + "To" + toKey;

            // A second call with the same fromKey is dropped unless the workflow state is Process.
            if (WorkFlow.CurrentState != "Process" && _skipTag == fromKey)
            {
                Loggers.LogForException.info(string.Format("Skip Command:({0}) Repead ", command), "WorkFlow");
                return;
            }
            // Recorded before the form loads, so a step whose screen is missing still blocks a
            // repeat.
            _skipTag = fromKey;
            Loggers.LogForWorkFlow.info(command, "WorkFlow");

            if (fromKey == "Worklist")
            {
                WorkFlow.Instance.RefreshWorklist_flag = true;
            }
            else
            {
                 WorkFlow.Instance.RefreshWorklist_flag = false;
            }
			WorkFlow.Instance.GetMemoryInfo(command);
            //框架提供基于屏幕的Facade切换
			if(!LazyLoadForm(toKey))
			{
				return;
			}
			if (_plug != null)_plug.Execute(command, body);
        }

        /// <summary>
        /// 懒惰加载(固定为容器嵌入)
        /// </summary>
		public static bool LazyLoadForm(string screenId)
		{
			// Matching ignores surrounding spaces and case, so " Exam" and "exam" name the same
			// screen.
			screenId = screenId.Trim().ToLowerInvariant();

			if (Application.OpenForms.Cast<Form>().Any(f => f is frmChild && f.Text.Trim().ToLowerInvariant() == screenId))
			{
				return true;
			}

			ScreenInfo info = PlugInScreenLayoutContext.Instance[screenId];
			if (info == null)
			{
				return false;
			}

			// The child form is created fully transparent.
			frmChild chlid = new frmChild(info) {  Opacity = 0d};
			WorkFlow.MainForm.ShowPanel(chlid);
			return true;
		}
    }
}
