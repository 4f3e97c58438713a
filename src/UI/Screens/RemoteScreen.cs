namespace Belrorel.Library.MVC.UI.Screens
{
    public class RemoteScreen : ScreenBase
    {
        public RemoteScreen()
            : base("Remote")
        {
        }
    }
}
