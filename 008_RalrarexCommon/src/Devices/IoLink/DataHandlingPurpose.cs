namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// What a parameter map of a sensor is taken for: saving the device's values into a JSON
    /// setup, or checking a setup read from JSON against the device.
    /// </summary>
    public enum DataHandlingPurpose
    {
        TransferToJson,
        TransferFromJson
    }
}
