/*
 * Holds static state shared across modules: the current output parameter, which ViewAgent replaces
 * and reloads, and a source-state string.
 */
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// 各个模块间的通讯参数常量
    /// </summary>
    public class OutputConstant
    {
        #region Common

        public static BELROREL_OUTPUT_PARAMETER OutputParameter = new BELROREL_OUTPUT_PARAMETER();
        public static string FromState = "Local";

        #endregion Common
    }
}
