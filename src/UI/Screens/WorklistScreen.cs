namespace Belrorel.Library.MVC.UI.Screens
{
    public class WorklistScreen : ScreenBase
    {
        public WorklistScreen()
            : base("Worklist")
        {
        }
    }
}
