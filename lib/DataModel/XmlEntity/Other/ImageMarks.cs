namespace Belrorel.Library.DataModel.XmlEntity.Other
{
    // conf/Marks.xml
    /// <summary>
    /// The predefined image marks file. ConfigManager.Marks loads it; nothing in the console reads
    /// a value from it yet, so it holds none (root element only).
    /// </summary>
    public class ImageMarks
    {
    }

    /// <summary>
    /// A text mark put on an image, with its font and size.
    /// </summary>
    public class Mark
    {
        public string Text;
        public string Font;
        public int Size;
    }
}
