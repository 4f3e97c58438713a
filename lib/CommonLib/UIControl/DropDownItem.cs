namespace Belrorel.Library.CommonLib.UIControl
{
    /// <summary>
    /// The empty choice of a drop-down list: selecting it shows no text.
    /// </summary>
    public class DropDownItem
    {
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
