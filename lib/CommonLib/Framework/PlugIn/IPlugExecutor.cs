namespace Belrorel.Library.CommonLib.Framework.PlugIn
{
    /// <summary>
    /// A workflow plug-in: runs a screen-switch command such as "OnWorklistToExam" with its body.
    /// </summary>
    public interface IPlugExecutor
    {
        void Execute(string command, object body);
    }
}
