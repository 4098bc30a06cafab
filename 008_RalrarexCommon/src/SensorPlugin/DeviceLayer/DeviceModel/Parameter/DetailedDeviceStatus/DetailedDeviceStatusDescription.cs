namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus
{
    /// <summary>
    /// Links a three-byte status code to its text, its condition and its type.
    /// </summary>
    public class DetailedDeviceStatusDescription
    {
        public DetailedDeviceStatusDescription(byte[] byteArray, string description, string condition, 
            DetailedDeviceStatusType type)
        {
            ByteArray = byteArray;
            Description = description;
            Condition = condition;
            Type = type;
        }

        /// <summary>
        /// The type is read from the code's first byte, the event qualifier: its type bits
        /// (0x30) are 11 for an error and 10 for a warning, as in 0xF4 and 0xE4.
        /// </summary>
        public DetailedDeviceStatusDescription(byte[] byteArray, string description, string condition = null)
            : this(byteArray, description, condition,
                (byteArray[0] & 0x30) == 0x30 ? DetailedDeviceStatusType.Error : DetailedDeviceStatusType.Warning)
        {
        }

        public byte[] ByteArray { get; }
        public string Description { get; }
        public string Condition { get; }
        public DetailedDeviceStatusType Type { get; }
        /// <summary>
        /// The only settable member; none of the code here assigns it.
        /// </summary>
        public int Number { get; set; }
    }
}
