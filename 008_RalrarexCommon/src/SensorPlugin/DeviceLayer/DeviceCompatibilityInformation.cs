namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    /// <summary>
    /// Stored with a parameter set under the key "DeviceCompatibilityInformation", so the set is
    /// only restored to devices with the same compatibility id.
    /// </summary>
    public class DeviceCompatibilityInformation
    {
        public DeviceCompatibilityInformation()
        {
        }

        public DeviceCompatibilityInformation(string compatibilityId)
        {
            CompatibilityId = compatibilityId;
        }

        public string CompatibilityId { get; set; }
    }
}
