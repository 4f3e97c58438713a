namespace Belrorel.Library.MVC.UI.Screens
{
    public class SystemScreen : ScreenBase
    {
        public SystemScreen()
            : base("System")
        {
        }
    }
}
