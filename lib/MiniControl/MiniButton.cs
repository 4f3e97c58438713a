/*
 * Draws a console button from a MiniButtonStyle found when the control is created, and repeats a
 * press while the left button is held. The pressed, mouse-over and hot flags feed RefreshLook,
 * which picks one style image in the order disabled, pressed, hot, normal and caches loaded images
 * per path until the style changes; OnPaint adds a coloured frame when the button shows hot but
 * the style has no hot image. OnMouseDown starts the timer and PressTimer_Tick raises
 * MouseDownPress while shortening the interval. Mouse-up, lost capture and disabling all go
 * through StopPress, which ends the repeat and restores the look.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Belrorel.Library.MiniControl
{
    /// <summary>
    /// Button of the console. Hot marks the selected button of a group (drawn with the style's hot
    /// image, else framed in the hot colour); with EnableTimer, holding the left button down raises
    /// MouseDownPress again and again, first after MaxTimerInterval and then faster down to
    /// MinTimerInterval milliseconds.
    /// </summary>
    public class MiniButton : Button
    {
        #region Fields

        private bool m_AutoConfig = true;
        /// <summary>
        /// Ensures the automatic style lookup in OnCreateControl runs at most once per button.
        /// </summary>
        private bool m_Configured;
        private bool m_Hot;
        private bool m_LockHot = true;
        private bool m_EnableTimer;
        private int m_MaxTimerInterval = 200;
        private int m_MinTimerInterval = 50;
        private bool m_Pressed;
        private bool m_MouseOver;
        private MiniButtonStyle m_Style;
        /// <summary>
        /// Images keyed by file path; whatever LoadImage returns is stored, so each path is loaded
        /// once per style.
        /// </summary>
        private readonly Dictionary<string, Image> m_Images = new Dictionary<string, Image>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so its handler can read the mouse position
        /// and raise events on the control directly.
        /// </summary>
        private readonly Timer m_PressTimer = new Timer();

        #endregion

        public event EventHandler MouseDownPress;

        public MiniButton()
        {
            m_PressTimer.Tick += PressTimer_Tick;
        }

        #region Properties

        /// <summary>
        /// When true the button takes its style from the style settings once it is created.
        /// </summary>
        public bool AutoConfig
        {
            get { return m_AutoConfig; }
            set { m_AutoConfig = value; }
        }

        /// <summary>
        /// Marks the button as the selected one.
        /// </summary>
        public bool Hot
        {
            get { return m_Hot; }
            set
            {
                if (m_Hot != value)
                {
                    m_Hot = value;
                    RefreshLook();
                }
            }
        }

        /// <summary>
        /// When true the hot look follows Hot only; when false it also shows while the mouse is
        /// over the button.
        /// </summary>
        public bool LockHot
        {
            get { return m_LockHot; }
            set
            {
                m_LockHot = value;
                RefreshLook();
            }
        }

        public bool EnableTimer
        {
            get { return m_EnableTimer; }
            set
            {
                m_EnableTimer = value;
                if (value == false)
                {
                    m_PressTimer.Stop();
                }
            }
        }

        public int MaxTimerInterval
        {
            get { return m_MaxTimerInterval; }
            // The floor of 1 keeps the value acceptable to Timer.Interval, which rejects values
            // below 1.
            set { m_MaxTimerInterval = Math.Max(1, value); }
        }

        public int MinTimerInterval
        {
            get { return m_MinTimerInterval; }
            set { m_MinTimerInterval = Math.Max(1, value); }
        }

        private bool ShowsHot
        {
            get { return m_Hot || (m_LockHot == false && m_MouseOver); }
        }

        #endregion

        #region Style

        public void UpdateStyle(MiniButtonStyle style)
        {
            if (style == null)
            {
                return;
            }
            m_Style = style;
            // The cache is emptied before the new style applies, so images are loaded anew under
            // the new style.
            m_Images.Clear();
            style.Apply(this);
            RefreshLook();
        }

        /// <summary>
        /// Shows the style image of the current state (disabled, pressed, hot, normal) and repaints.
        /// </summary>
        private void RefreshLook()
        {
            if (m_Style != null)
            {
                string path = null;
                // Priority example: a disabled button shows DisabledImage even while pressed or
                // hot.
                if (Enabled == false)
                {
                    path = m_Style.DisabledImage;
                }
                else if (m_Pressed)
                {
                    path = m_Style.PressedImage;
                }
                else if (ShowsHot)
                {
                    path = m_Style.HotImage;
                }
                // A state without its own image path falls back to NormalImage, e.g. pressed with
                // no PressedImage shows the normal picture.
                Image image = GetImage(string.IsNullOrEmpty(path) ? m_Style.NormalImage : path);
                // A null image leaves the current background as it is, and an unchanged cached
                // image is not assigned again.
                if (image != null && image != BackgroundImage)
                {
                    BackgroundImage = image;
                    BackgroundImageLayout = ImageLayout.Stretch;
                }
            }
            // Repaint even without a style, so the hot frame drawn in OnPaint follows state
            // changes.
            Invalidate();
        }

        private Image GetImage(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            Image image;
            if (m_Images.TryGetValue(path, out image) == false)
            {
                image = MiniControlStyle.LoadImage(path);
                m_Images[path] = image;
            }
            return image;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // m_Configured is set before the lookup, so a lookup that finds no style (UpdateStyle
            // ignores null) is not retried.
            if (m_AutoConfig && m_Configured == false)
            {
                m_Configured = true;
                UpdateStyle(MiniStyleLookup.Find<MiniButtonStyle>(this));
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            bool hasHotImage = m_Style != null && string.IsNullOrEmpty(m_Style.HotImage) == false;
            // The frame replaces the hot image only when the style has none; with no style or an
            // unreadable HotColor it is orange.
            if (ShowsHot && hasHotImage == false)
            {
                Color color;
                if (m_Style == null || MiniControlStyle.TryGetColor(m_Style.HotColor, out color) == false)
                {
                    color = Color.Orange;
                }
                using (Pen pen = new Pen(color, 3))
                {
                    Rectangle rect = ClientRectangle;
                    // Insetting by 2 keeps the 3-pixel pen inside the client area.
                    rect.Inflate(-2, -2);
                    pevent.Graphics.DrawRectangle(pen, rect);
                }
            }
        }

        #endregion

        #region Mouse

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            // Only the left button presses; other buttons neither change the look nor start the
            // repeat.
            if (mevent.Button != MouseButtons.Left)
            {
                return;
            }
            m_Pressed = true;
            RefreshLook();
            if (m_EnableTimer)
            {
                // The first delay is the larger of the two limits, so with Max 30 and Min 50 it is
                // 50.
                m_PressTimer.Interval = Math.Max(m_MaxTimerInterval, m_MinTimerInterval);
                m_PressTimer.Start();
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // The press ends before base handling, so MouseUp handlers already see the timer
            // stopped and the normal look.
            StopPress();
            base.OnMouseUp(mevent);
        }

        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            // Losing capture without a mouse-up, e.g. to another window, still ends the repeat.
            StopPress();
            base.OnMouseCaptureChanged(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            m_MouseOver = true;
            RefreshLook();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_MouseOver = false;
            RefreshLook();
            base.OnMouseLeave(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (Enabled == false)
            {
                StopPress();
            }
            RefreshLook();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Raises MouseDownPress while the pointer stays on the pressed button; each repeat comes a
        /// quarter sooner until MinTimerInterval is reached.
        /// </summary>
        private void PressTimer_Tick(object sender, EventArgs e)
        {
            // While the pointer is off the button, a tick does nothing: the timer keeps running
            // and the interval stays, so returning resumes the repeat.
            if (ClientRectangle.Contains(PointToClient(Control.MousePosition)) == false)
            {
                return;
            }
            // With the defaults the delays run 200, 150, 112, 84, 63, then 50, since 63*3/4 = 47
            // is raised to MinTimerInterval.
            m_PressTimer.Interval = Math.Max(m_MinTimerInterval, m_PressTimer.Interval * 3 / 4);
            OnMouseDownPress(EventArgs.Empty);
        }

        protected virtual void OnMouseDownPress(EventArgs e)
        {
            EventHandler handler = MouseDownPress;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void StopPress()
        {
            m_PressTimer.Stop();
            if (m_Pressed)
            {
                m_Pressed = false;
                RefreshLook();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer belongs to the button and is disposed with it.
                m_PressTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
