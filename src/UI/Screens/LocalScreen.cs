namespace Belrorel.Library.MVC.UI.Screens
{
    public class LocalScreen : ScreenBase
    {
        public LocalScreen()
            : base("Local")
        {
        }
    }
}
