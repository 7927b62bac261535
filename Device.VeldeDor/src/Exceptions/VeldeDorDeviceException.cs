using System;

namespace Device.VeldeDor.Exceptions
{
    /// <summary>
    /// Error raised for device-level failures of the VeldeDor integration.
    /// </summary>
    public class VeldeDorDeviceException : Exception
    {
        public VeldeDorDeviceException(string text) : base(text)
        {

        }
    }
}
