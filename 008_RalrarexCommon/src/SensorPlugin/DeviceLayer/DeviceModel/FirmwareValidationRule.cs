namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Whether the firmware must match exactly or be at least the given version (or may be unknown).
/// </summary>
public enum FirmwareValidationRule
{
    ExactFirmwareVersion,
    AtLeastFirmwareVersion,
    /// <summary>
    /// At least the given version, or a device that tells no version.
    /// </summary>
    Included_or_Default_or_InRange,
}
