namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Whether the firmware must match exactly or be at least the given version.
/// </summary>
public enum FirmwareValidationRule
{
    ExactFirmwareVersion,
    AtLeastFirmwareVersion
}
