/*
 * Event arguments that hand one DbPacket to event handlers.
 */
using IXRIRIX.Common.Misc;

namespace Device.UcServer.Client.EventArgs
{
    /// <summary>
    /// 数据传递
    /// </summary>
    public class UcPacketEventArgs : System.EventArgs
    {
        /// <summary>
        /// 数据包
        /// </summary>
        public DbPacket Packet { get; }

        public UcPacketEventArgs(DbPacket packet)
        {
            // Keeps the given reference unchanged, and null is accepted without a check.
            Packet = packet;
        }
    }
}
