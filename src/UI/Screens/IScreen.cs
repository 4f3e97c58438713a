namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// A screen that takes the body of the switch that brings it forward.
    /// </summary>
    public interface IScreen
    {
        void OnEnter(string fromScreen, object body);
    }
}
