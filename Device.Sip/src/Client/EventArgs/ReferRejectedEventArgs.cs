/*
 * Adds a reason string and an integer code to the session data inherited from SessionEventArgs.
 */
using System;
using Device.Sip;

namespace Device.Sip.Client.EventArgs
{
    public class ReferRejectedEventArgs : SessionEventArgs
    {
        private string reason;
        private int code;
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }
        /// <summary>
        /// The code stays 0 until it is assigned.
        /// </summary>
        public int Code
        {
            get { return code; }
            set { code = value; }
        }
    }
}
