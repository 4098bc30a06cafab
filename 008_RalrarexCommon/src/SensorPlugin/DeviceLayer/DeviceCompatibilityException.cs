using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions
{
    /// <summary>
    /// Exception which is thrown if the device checks its compatibility ID.
    /// </summary>
    public class DeviceCompatibilityException : Exception
    {
        /// <summary>
        /// The compatibility id on the device is missing for some reasons.
        /// </summary>
        public const string DeviceCompatibilityMissingMessage = "Device compatibility information not found.";

        /// <summary>
        /// The compatibility id on the device is wrong.
        /// </summary>
        public const string DeviceCompatibilityWrongMessage = "Device parameters not compatible with device ID [{0}].";

        /// <summary>
        /// Creates an instance of the exception.
        /// </summary>
        public DeviceCompatibilityException()
            : base(DeviceCompatibilityMissingMessage)
        {
        }

        /// <summary>
        /// Creates an instance of the exception.
        /// </summary>
        /// <param name="compatibilityId">the compatibility id with any context</param>
        public DeviceCompatibilityException(string compatibilityId)
            : base(string.Format(DeviceCompatibilityWrongMessage, compatibilityId))
        {
        }
    }
}
