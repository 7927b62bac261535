/*
 * Drives an external busy light from a phone state and its flags. bBusyLight gates everything. The
 * driver is created and connected on the first call, and a failed Connect leaves bBusyLight false,
 * so later calls do nothing. Each state then maps to a steady colour, a pulse pattern or the lamp
 * off.
 */
using Microsoft.VisualBasic;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UCClientUI
{
    public static class modBusyLight
    {
        public static void SetBusyLight(string sState, string sAvail, string sForward, string sDnd, string sMsgState)
        {
            // A WEBINAR availability is shown as off-hook, whatever the call state.
            if (sAvail == "WEBINAR")
                sState = "OFFHOOK";

            if (bBusyLight)
            {
                if (oBusyLight == null)
                {
                    oBusyLight = new BusyLightDriver.BusyLight();
                    if (oBusyLight == null)
                    {
                        bBusyLight = false;
                        return;
                    }
                    bBusyLight = oBusyLight.Connect();
                    if (!(bBusyLight))
                    {
                        return;
                    }
                }

                // States match case-insensitively, and unknown ones turn the lamp off. A true
                // message flag adds magenta to the pattern. On-hook with DND or forward turns
                // blue, so on-hook with a message and forwarding pulses blue and magenta.
                switch (Strings.UCase(sState))
                {
                    case "HELD":
                        oBusyLight.Pulse2(Color.Yellow, Color.Black);
                        break;
                    case "MISSING":
                        oBusyLight.LampOff();
                        break;
                    case "OFFHOOK":
                        if ((Common.IsTrue(sMsgState)))
                            oBusyLight.Pulse2(Color.Red, Color.Red, Color.Red, Color.Magenta);
                        else
                            oBusyLight.SetColor(Color.Red);
                        break;
                    case "ONHOOK":
                        if ((Common.IsTrue(sMsgState) & (Common.IsTrue(sDnd) | Common.IsTrue(sForward))))
                            oBusyLight.Pulse2(Color.Blue, Color.Blue, Color.Blue, Color.Magenta);
                        else if ((Common.IsTrue(sMsgState)))
                            oBusyLight.Pulse2(Color.Green, Color.Black, Color.Magenta, Color.Black);
                        else if ((Common.IsTrue(sDnd) | Common.IsTrue(sForward)))
                            oBusyLight.SetColor(Color.Blue);
                        else
                            oBusyLight.SetColor(Color.Green);
                        break;
                    case "RINGING":
                        oBusyLight.Pulse2(Color.Red, Color.Red, Color.Black, Color.Black);
                        break;
                    default:
                        oBusyLight.LampOff();
                        break;
                }
            }
        }

        /// <summary>
        /// InStr returns 0 when "-nobusylight" is absent in any case, so the light is on by
        /// default.
        /// </summary>
        internal static bool bBusyLight = (Strings.InStr(Environment.CommandLine, "-nobusylight", Microsoft.VisualBasic.CompareMethod.Text) == 0);
        private static BusyLightDriver.BusyLight oBusyLight = null;
    }
}
