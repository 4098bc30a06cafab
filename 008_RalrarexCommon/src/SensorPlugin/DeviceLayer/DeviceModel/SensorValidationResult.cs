namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Outcome of a sensor validation (e.g. its firmware version); the explanation tells the user why
/// a sensor did not pass.
/// </summary>
public class SensorValidationResult
{
    public SensorValidationResult(bool passed, string explanation = null)
    {
        Passed = passed;
        Explanation = explanation;
    }

    public bool Passed { get; }

    public string Explanation { get; }
}
