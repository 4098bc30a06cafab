namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.Adapters;

/// <summary>
/// The kinds of adapter AdapterHelpers can build for a serial port.
/// </summary>
public enum AdapterType
{
    GenericSerialPort,
    EdskBlueBox,
    MultiAdapter,
    UsbCdcDevice
}
