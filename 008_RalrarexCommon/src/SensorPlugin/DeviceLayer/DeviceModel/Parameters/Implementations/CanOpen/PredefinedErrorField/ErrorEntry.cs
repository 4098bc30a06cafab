using System;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField
{
    /// <summary>
    /// One element of the pre-defined error field (object 1003h): the error code in bits 0-15 and
    /// the manufacturer-specific additional information in bits 16-31.
    /// </summary>
    public class ErrorEntry
    {
        public ErrorEntry(int index, ulong value)
        {
            Index = index;
            ErrorCodeValue = (ushort)value;
            AdditionalInformation = (ushort)(value >> 16);
        }

        public int Index { get; }

        public ushort ErrorCodeValue { get; }

        public ushort AdditionalInformation { get; }

        /// <summary>
        /// Null when the code is not one of the listed ones.
        /// </summary>
        public EmcyErrorCode? ErrorCode => Enum.IsDefined(typeof(EmcyErrorCode), ErrorCodeValue) ? (EmcyErrorCode)ErrorCodeValue : null;

        /// <summary>
        /// The class is the high byte of the code; null when it is not one of the listed ones.
        /// </summary>
        public EmcyErrorCodeClass? ErrorCodeClass => Enum.IsDefined(typeof(EmcyErrorCodeClass), (byte)(ErrorCodeValue >> 8)) ? (EmcyErrorCodeClass)(ErrorCodeValue >> 8) : null;
    }
}
