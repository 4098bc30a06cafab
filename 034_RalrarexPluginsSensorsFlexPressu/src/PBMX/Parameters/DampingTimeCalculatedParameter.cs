/*
 * Exposes the damping time in milliseconds as an editable value layered over DampingTimeParameter.
 * It hides the not-supported marker and narrows the allowed range. The constructor replaces the
 * scaled read, scaled write and limiter delegates, and all three act on DampingTimeParameter,
 * which shares the variable id "DampingTimeMS" with this parameter and with
 * DampingEnabledParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class DampingTimeCalculatedParameter : CalculatedLongParameterDecoratorBase
{
    private const uint ParameterNotSupportedValue = 0xFFFF;

    public DampingTimeCalculatedParameter(CalculatedLongParameter parameter) : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        parameter.WriteScaledValueAction = WriteScaledValueAction;
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    /// <summary>
    /// The limiter allows 20 to 30000, the same as the builder's limits, whereas
    /// DampingTimeParameter itself allows 0.
    /// </summary>
    private INumericLimiter CalcLimiterFunc(ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        return new NumericLimiter(20, 30000);
    }

    /// <summary>
    /// A write is dropped while the source holds the marker 0xFFFF. Otherwise the double is cast to
    /// long, which truncates any fraction, so 150.7 becomes 150.
    /// </summary>
    private void WriteScaledValueAction(ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg1, double scaledValue)
    {
        if (GetSourceParameter<DampingTimeParameter>().Value == ParameterNotSupportedValue)
        {
            return;
        }

        GetSourceParameter<DampingTimeParameter>().Value = (long)scaledValue;
    }

    /// <summary>
    /// The marker is shown as 0 instead of 65535, and any other value passes through unchanged.
    /// </summary>
    private double CalcScaledValueFunc(ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        var v = GetSourceParameter<DampingTimeParameter>().Value;
        if (v == ParameterNotSupportedValue)
        {
            return 0;
        }

        return v;
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedLongParameterBuilder<DampingTimeCalculatedParameter>()
            .WithVariableId("DampingTimeMS")
            .WithTitle("Damping")
            .WithUnit(Unit.Millisecond)
            .WithMinLimit(20)
            .WithMaxLimit(30000);
    }
}
