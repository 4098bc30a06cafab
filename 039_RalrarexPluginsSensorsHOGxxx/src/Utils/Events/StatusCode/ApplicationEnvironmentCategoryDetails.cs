namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;

/// <summary>
/// The details of an application environment event: one flag per bit, the overloads first, in
/// the order of the environment events of the histogram.
/// </summary>
public class ApplicationEnvironmentCategoryDetails(ushort bits)
{
    public bool OverloadLD03 { get; } = (bits & 1 << 0) != 0;

    public bool OverloadHTL { get; } = (bits & 1 << 1) != 0;

    public bool OverloadSW { get; } = (bits & 1 << 2) != 0;

    public bool OvervoltageEnc { get; } = (bits & 1 << 3) != 0;

    public bool OvervoltageHTL { get; } = (bits & 1 << 4) != 0;

    public bool OvervoltageSW { get; } = (bits & 1 << 5) != 0;

    public bool Shock { get; } = (bits & 1 << 6) != 0;

    public bool VibrationOverload { get; } = (bits & 1 << 7) != 0;

    public bool Runout { get; } = (bits & 1 << 8) != 0;
}
