using IXRIRIX.Common.Misc;

namespace Device.UcServer.Client.Exception
{
    /// <summary>
    /// 服务器异常类
    /// </summary>
    public class UcException : System.Exception
    {
        /// <summary>
        /// 数据包
        /// </summary>
        public DbPacket Packet { get; }

        /// <summary>
        /// UcException
        /// </summary>
        public UcException(string message, DbPacket packet) : base(message)
        {
            // The packet is stored as given, including null, so handlers must check it before
            // reading the data behind the failure.
            Packet = packet;
        }
    }
}
