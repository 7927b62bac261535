/*
 * Carries a refer identifier and from/to strings, on top of the session identifier and SIP message
 * inherited from SessionEventArgs.
 */
using System;
using System.Linq;
using Device.Sip;

namespace Device.Sip.Client.EventArgs
{
    public class ReferReceivedEventArgs : SessionEventArgs
    {
        private int referId;
        private string from, to;
        /// <summary>
        /// These are plain get/set properties with no checks, so unset values stay 0 or null.
        /// </summary>
        public int ReferId
        {
            get { return referId; }
            set { referId = value; }
        }
        public string From
        {
            get { return from; }
            set { from = value; }
        }
        public string To
        {
            get { return to; }
            set { to = value; }
        }
    }
}
