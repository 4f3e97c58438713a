using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belrorel.Library.CommonLib.Framework.Settings;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// The look of a control as a style file gives it. Colours are HTML colour texts ("#RRGGBB" or
    /// a colour name), images are file paths (a relative path is taken from the program folder).
    /// An empty field leaves the control's own value, so a new style changes nothing.
    /// </summary>
    public class MiniControlStyle
    {
        public string ForeColor { get; set; }
        public string BackColor { get; set; }
        public string FontName { get; set; }
        public float FontSize { get; set; }
        public bool FontBold { get; set; }
        public string BackgroundImage { get; set; }

        /// <summary>
        /// Sets the colours, font and background image that the style names on the control.
        /// </summary>
        public virtual void Apply(Control control)
        {
            Color color;
            if (TryGetColor(ForeColor, out color))
            {
                control.ForeColor = color;
            }
            if (TryGetColor(BackColor, out color))
            {
                try
                {
                    control.BackColor = color;
                }
                catch (ArgumentException)
                {
                    // The control takes no transparent background; it keeps its own.
                }
            }
            if (string.IsNullOrEmpty(FontName) == false || FontSize > 0)
            {
                Font current = control.Font;
                control.Font = new Font(string.IsNullOrEmpty(FontName) ? current.FontFamily.Name : FontName,
                    FontSize > 0 ? FontSize : current.Size, FontBold ? FontStyle.Bold : FontStyle.Regular);
            }
            Image image = LoadImage(BackgroundImage);
            if (image != null)
            {
                control.BackgroundImage = image;
            }
        }

        public static bool TryGetColor(string text, out Color color)
        {
            color = Color.Empty;
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
            {
                return false;
            }
            try
            {
                color = ColorTranslator.FromHtml(text.Trim());
            }
            catch (Exception)
            {
                return false;
            }
            return color.IsEmpty == false;
        }

        /// <summary>
        /// Reads the image into memory, so that the file stays free; null when the path is empty
        /// or the file is missing.
        /// </summary>
        public static Image LoadImage(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string fullPath = Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(fullPath) == false)
            {
                return null;
            }
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(fullPath)));
        }
    }

    /// <summary>
    /// Button look: the images and colours of its normal, hot (selected), pressed and disabled
    /// states.
    /// </summary>
    public class MiniButtonStyle : MiniControlStyle
    {
        public string HotColor { get; set; }
        public string NormalImage { get; set; }
        public string HotImage { get; set; }
        public string PressedImage { get; set; }
        public string DisabledImage { get; set; }
    }

    public class MiniLabelStyle : MiniControlStyle
    {
    }

    public class MiniTextBoxStyle : MiniControlStyle
    {
    }

    public class MiniUserControlStyle : MiniControlStyle
    {
    }

    public class MiniTableLayoutPanelStyle : MiniControlStyle
    {
    }

    /// <summary>
    /// Finds the style of a control whose AutoConfig is on: the style named
    /// "{form name}_{control name without m_}Style" (e.g. "View_BtnArchiveNodeStyle"), else none.
    /// </summary>
    internal static class MiniStyleLookup
    {
        public static T Find<T>(Control control) where T : MiniControlStyle
        {
            string name = control.Name;
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name.StartsWith("m_"))
            {
                name = name.Substring(2);
            }
            string formName = Utils.Instance.GetParentFormName(control);
            string styleId = (string.IsNullOrEmpty(formName) ? string.Empty : formName + "_") + name + "Style";
            return StyleManager.GetStyle<T>(styleId);
        }

        /// <summary>
        /// Applies the control's style, if one is found.
        /// </summary>
        public static void Apply<T>(Control control) where T : MiniControlStyle
        {
            T style = Find<T>(control);
            if (style != null)
            {
                style.Apply(control);
            }
        }
    }
}
