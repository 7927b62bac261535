using System;
using System.Windows.Forms;
using UCClient;

namespace UCClientUI
{
    /// <summary>The library's globals: the session, the tray menu, the shared ring timer and text lookup.</summary>
    public static class UCClientUi
    {
        public static dbSession gSession;

        public static TrayMenu3 gTrayMenu3;

        public static readonly RingTimer RingTimer = new RingTimer();

        /// <summary>
        /// Text for display: "&lt;1&gt;" and "&lt;2&gt;" are replaced by the two parameters, and unless
        /// bKeepHotkey the '&amp;' hotkey markers are dropped ("&amp;&amp;" stays one '&amp;').
        /// </summary>
        public static string QT(string sText, bool bKeepHotkey, string sParam1, string sParam2)
        {
            var s = (sText ?? "").Replace("<1>", sParam1 ?? "").Replace("<2>", sParam2 ?? "");
            if (!bKeepHotkey)
                s = s.Replace("&&", "\u0001").Replace("&", "").Replace("\u0001", "&");
            return s;
        }
    }

    /// <summary>
    /// The ring timer shared by every control that flashes: it counts quarters 0-3, one every
    /// 250 ms, on the thread that attached the first handler (a UI thread).
    /// </summary>
    public class RingTimer
    {
        public delegate void TickEventHandler(int Quarter);

        private event TickEventHandler Tick;
        private Timer m_Timer;
        private int m_Quarter;

        public void AttachEvent(TickEventHandler handler)
        {
            Tick += handler;
            if (m_Timer == null)
            {
                m_Timer = new Timer { Interval = 250 };
                m_Timer.Tick += (s, e) =>
                {
                    m_Quarter = (m_Quarter + 1) % 4;
                    Tick?.Invoke(m_Quarter);
                };
                m_Timer.Start();
            }
        }
    }
}
