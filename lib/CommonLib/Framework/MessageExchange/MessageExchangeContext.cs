namespace Belrorel.Library.CommonLib.Framework.MessageExchange
{
    /// <summary>
    /// The workflow's aspect settings: which registered plug-in runs the screen switches.
    /// </summary>
    public class AOPConfig
    {
        /// <summary>
        /// Id of the plug-in in PlugInContext.
        /// </summary>
        public string pluginid { get; set; }
    }

    /// <summary>
    /// Holds the workflow's AOPConfig, set by the program start.
    /// </summary>
    public class MessageExchangeContext
    {
        private static readonly MessageExchangeContext m_Instance = new MessageExchangeContext();
        private volatile AOPConfig m_AOP = new AOPConfig();

        private MessageExchangeContext()
        {
        }

        public static MessageExchangeContext Instance
        {
            get { return m_Instance; }
        }

        /// <summary>
        /// The current settings; before SetAOP, pluginid is null.
        /// </summary>
        public AOPConfig GetAOP()
        {
            return m_AOP;
        }

        public void SetAOP(AOPConfig aop)
        {
            m_AOP = aop ?? new AOPConfig();
        }
    }
}
