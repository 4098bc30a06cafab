namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;

/// <summary>
/// Device model key of the winch circumference unit.
/// </summary>
public interface IWinchCircumferenceUnitParameter : IWinchCircumferenceParameterBase
{
}
