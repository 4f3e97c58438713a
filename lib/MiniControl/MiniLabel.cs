using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// Label of the console. With AutoShrinkFontSize a text wider than the label is shown in a
    /// smaller font (down to 6 points) so that it fits; the label's own font is kept for shorter
    /// texts.
    /// </summary>
    public class MiniLabel : Label
    {
        private const float MinFontSize = 6f;

        private bool m_AutoConfig = true;
        private bool m_Configured;
        private bool m_AutoShrinkFontSize;
        private bool m_Shrinking;
        private Font m_BaseFont;

        public bool AutoConfig
        {
            get { return m_AutoConfig; }
            set { m_AutoConfig = value; }
        }

        public bool AutoShrinkFontSize
        {
            get { return m_AutoShrinkFontSize; }
            set
            {
                m_AutoShrinkFontSize = value;
                FitFont();
            }
        }

        public void UpdateStyle(MiniLabelStyle style)
        {
            if (style != null)
            {
                style.Apply(this);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (m_AutoConfig && m_Configured == false)
            {
                m_Configured = true;
                UpdateStyle(MiniStyleLookup.Find<MiniLabelStyle>(this));
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            if (m_Shrinking == false)
            {
                m_BaseFont = Font;
            }
            base.OnFontChanged(e);
            FitFont();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitFont();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitFont();
        }

        /// <summary>
        /// Picks the largest size, from the label's own font down in half points, at which the
        /// text fits the width.
        /// </summary>
        private void FitFont()
        {
            if (m_AutoShrinkFontSize == false || m_Shrinking || string.IsNullOrEmpty(Text))
            {
                return;
            }
            if (m_BaseFont == null)
            {
                m_BaseFont = Font;
            }
            Font baseFont = m_BaseFont;
            int width = ClientSize.Width - Padding.Horizontal;
            if (width <= 0)
            {
                return;
            }
            float size = baseFont.Size;
            while (size > MinFontSize)
            {
                using (Font trial = new Font(baseFont.FontFamily, size, baseFont.Style, baseFont.Unit))
                {
                    if (TextRenderer.MeasureText(Text, trial).Width <= width)
                    {
                        break;
                    }
                }
                size = Math.Max(MinFontSize, size - 0.5f);
            }
            if (Math.Abs(size - Font.Size) > 0.01f)
            {
                m_Shrinking = true;
                try
                {
                    Font = size == baseFont.Size ? baseFont : new Font(baseFont.FontFamily, size, baseFont.Style, baseFont.Unit);
                }
                finally
                {
                    m_Shrinking = false;
                }
            }
        }
    }
}
