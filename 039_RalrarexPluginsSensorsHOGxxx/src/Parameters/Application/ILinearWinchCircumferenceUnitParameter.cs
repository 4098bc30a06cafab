namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;

/// <summary>
/// Device model key of the linear motion's circumference unit.
/// </summary>
public interface ILinearWinchCircumferenceUnitParameter : IWinchCircumferenceParameterBase
{
}
