namespace Belrorel.Library.MVC.UI.Screens
{
    public class ProcessScreen : ScreenBase
    {
        public ProcessScreen()
            : base("Process")
        {
        }
    }
}
