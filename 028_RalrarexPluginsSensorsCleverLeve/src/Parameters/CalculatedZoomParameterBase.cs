using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// A bound of the analog output's zoom range shown as a float, bounded by the other bound.
/// </summary>
public abstract class CalculatedZoomParameterBase : CalculatedRangeParameterBase
{
    protected CalculatedZoomParameterBase(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }
}
