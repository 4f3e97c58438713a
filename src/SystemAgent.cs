/*
 * Animates a status caption every 300 milliseconds through SetStatusCaption, showing the
 * configured text with its trailing periods removed, followed by a changing run of dots.
 */
using System;
using System.Timers;

namespace Belrorel.Library.MVC
{
    public class SystemAgent
    {
        private string _processString = "";
        public event Action<string> SetStatusCaption;
        private Timer _timer;
        private string _statusCaption;

        public void Init()
        {
            _statusCaption = ConfigManager.DROCUMResource["Splash_Lbl_StatusCaption"].TrimEnd(".".ToCharArray());
            _timer = new Timer();
            _timer.Interval = 300;
            _timer.Elapsed += Timer_Elapsed;
            _timer.Start();
        }

        public void Dispose()
        {
            if (_timer == null) return;
            _timer.Stop();
            _timer.Dispose();
        }

        private void Timer_Elapsed(object sender, EventArgs e)
        {
            // One dot is added per tick, and the run restarts at one dot when it reaches ten, so
            // captions cycle through one to nine dots.
            _processString = _processString + ".";
            if (_processString.Length >= 10)
                _processString = ".";
            if (SetStatusCaption != null)
                SetStatusCaption(_statusCaption + _processString);
        }
    }
}
