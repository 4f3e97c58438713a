namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// A body region of the virtual man: its code (HEAD, CHEST, ...) and the text shown for it.
    /// </summary>
    public class BELROREL_BODY
    {
        public BELROREL_BODY(string bodyPart, string text)
        {
            BodyPart = bodyPart;
            Text = text;
        }

        public string BodyPart { get; private set; }
        public string Text { get; private set; }
    }
}
