// Replaces the USB HID busylight driver (BusyLightDriver.BusyLight): there is no lamp here, so the
// stand-in is the lamp. It keeps what it was last told (a steady colour, a pulse pattern or off) so
// the state can be read back; only the members UCClientUI calls are present.
using System.Drawing;

namespace BusyLightDriver
{
    public class BusyLight
    {
        /// <summary>The last lamp that connected (the one the client drives).</summary>
        public static BusyLight Current { get; private set; }

        public bool IsConnected { get; private set; }

        /// <summary>The colours shown, one for a steady light, two or four for a pulse, none when off.</summary>
        public Color[] Colors { get; private set; } = new Color[0];

        public bool IsPulsing => Colors.Length > 1;

        public bool Connect()
        {
            IsConnected = true;
            Current = this;
            return true;
        }

        public void SetColor(Color color) => Colors = new[] { color };

        public void Pulse2(Color color1, Color color2) => Colors = new[] { color1, color2 };

        public void Pulse2(Color color1, Color color2, Color color3, Color color4) => Colors = new[] { color1, color2, color3, color4 };

        public void LampOff() => Colors = new Color[0];
    }
}
