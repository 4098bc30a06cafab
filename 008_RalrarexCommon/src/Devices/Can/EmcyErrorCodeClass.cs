/*
 * Lists the byte-sized classes of CANopen emergency error codes, each with a readable label in its
 * Description attribute. A value ending in zero names a broad group, and a value with the same
 * high nibble but a non-zero low nibble narrows that group. For example, 0x32 "Voltage inside the
 * CANopen device" sits under 0x30 Voltage, and 0x63 "Data set" sits under 0x60 software. Casting a
 * byte that is not listed gives an unnamed enum value, not an error.
 */
using System.ComponentModel;

namespace Ralrarex.Common.Devices.Can;

public enum EmcyErrorCodeClass : byte
{
    [Description("Error reset or no error")]
    ErrorResetOrNoError = 0x00,

    [Description("Generic error")]
    GenericError = 0x10,

    [Description("Current")]
    Current = 0x20,

    [Description("Current, CANopen device input side")]
    CurrentDeviceInputSide = 0x21,

    [Description("Current inside the CANopen device")]
    CurrentInsideDevice = 0x22,

    [Description("Current, CANopen device output side")]
    CurrentDeviceOutputSide = 0x23,

    [Description("Voltage")]
    Voltage = 0x30,

    [Description("Mains voltage")]
    VoltageMains = 0x31,

    [Description("Voltage inside the CANopen device")]
    VoltageInsideDevice = 0x32,

    [Description("Output voltage")]
    VoltageOutput = 0x33,

    [Description("Temperature")]
    Temperature = 0x40,

    [Description("Ambient temperature")]
    TemperatureAmbient = 0x41,

    [Description("CANopen device temperature")]
    TemperatureDevice = 0x42,

    [Description("CANopen device hardware")]
    DeviceHardware = 0x50,

    [Description("CANopen device software")]
    DeviceSoftware = 0x60,

    [Description("Internal software")]
    DeviceSoftwareInternal = 0x61,

    [Description("User software")]
    DeviceSoftwareUser = 0x62,

    [Description("Data set")]
    DeviceSoftwareDataSet = 0x63,

    [Description("Additional modules")]
    AdditionalModules = 0x70,

    [Description("Monitoring")]
    Monitoring = 0x80,

    [Description("Communication")]
    MonitoringCommunication = 0x81,

    [Description("Protocol error")]
    MonitoringProtocolError = 0x82,

    [Description("External error")]
    ExternalError = 0x90,

    /// <summary>
    /// 0xF0 and 0xFF do not follow the nibble pattern; 0xFF is the highest value a byte can hold.
    /// </summary>
    [Description("Additional functions")]
    AdditionalFunctions = 0xF0,

    [Description("CANopen device specific")]
    DeviceSpecific = 0xFF,
}
