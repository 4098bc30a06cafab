using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

/// <summary>
/// Base of the channels' calculated temperatures: its unit is the one of the temperature scale
/// among its sources, so the channel's signal and mode follow the scale.
/// </summary>
public abstract class CalculatedTemperatureParameterBase : CalculatedFloatParameterDecoratorBase, ICalculatedTemperatureParameterBase
{
    protected CalculatedTemperatureParameterBase(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcUnitFunc = _ => GetSourceParameter<ITemperatureFormatParameter>()?.Unit ?? Unit.None;
    }
}
