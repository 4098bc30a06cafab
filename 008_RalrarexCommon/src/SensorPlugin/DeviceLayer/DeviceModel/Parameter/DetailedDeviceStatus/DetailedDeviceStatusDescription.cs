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
