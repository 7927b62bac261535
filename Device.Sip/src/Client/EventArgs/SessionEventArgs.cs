/*
 * Base event data holding a settable SIP message and integer session identifier, which both refer
 * event argument classes inherit.
 */
using System;
using Device.Sip;

namespace Device.Sip.Client.EventArgs
{
    public class SessionEventArgs : System.EventArgs
    {
        private SipMessage sipMessage;
        private int sessionId;
        public SipMessage SipMessage
        {
            get { return sipMessage; }
            set { sipMessage = value; }
        }
        public int SessionId
        {
            get { return sessionId; }
            set { sessionId = value; }
        }
    }
}
