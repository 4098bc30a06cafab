namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;

/// <summary>
/// The details of a position 0 or position 1 event: one flag per bit, in the order of the
/// position events of the histogram.
/// </summary>
public class Position10CategoryDetails(ushort bits)
{
    public bool TooMuchLight { get; } = (bits & 1 << 0) != 0;

    public bool TooLittleLight { get; } = (bits & 1 << 1) != 0;

    public bool BootError { get; } = (bits & 1 << 2) != 0;

    public bool CurrentOnICPZToLow { get; } = (bits & 1 << 3) != 0;

    public bool DynamicAnalogCheckAboveThreshold { get; } = (bits & 1 << 4) != 0;

    public bool DynamicDigitalCheckAboveThreshold { get; } = (bits & 1 << 5) != 0;

    public bool MultiturnInterfaceError { get; } = (bits & 1 << 6) != 0;

    public bool MultiturnValueError { get; } = (bits & 1 << 7) != 0;

    public bool MTSTSyncError { get; } = (bits & 1 << 8) != 0;

    public bool EEPROMCRCError { get; } = (bits & 1 << 9) != 0;

    public bool Overtemperature { get; } = (bits & 1 << 10) != 0;

    public bool UnderVoltage { get; } = (bits & 1 << 11) != 0;

    public bool InterfaceError { get; } = (bits & 1 << 12) != 0;

    public bool StaticDisplacement { get; } = (bits & 1 << 13) != 0;

    public bool DynamicDisplacement { get; } = (bits & 1 << 14) != 0;
}
