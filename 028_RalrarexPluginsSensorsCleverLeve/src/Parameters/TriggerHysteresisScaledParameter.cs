/*
 * Exposes trigger hysteresis as a calculated float derived from TriggerHysteresisParameter,
 * limited to 0 to 100 percent and shown with one decimal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class TriggerHysteresisScaledParameter(CalculatedFloatParameter parameter) : CalculatedRangeParameterBase(parameter), ITriggerHysteresisScaledParameter
{
    /// <summary>
    /// Looks up the source parameter by type, which must be the same type that GetBuilder passes to
    /// WithSourceParameter.
    /// </summary>
    public override ILongParameter GetDependentParameter() => GetSourceParameter<TriggerHysteresisParameter>();

    /// <summary>
    /// Sets no variable id, unlike the long parameters; its value comes from the source parameter
    /// named here, within the 0 to 100 limits.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new CalculatedFloatParameterBuilder<TriggerHysteresisScaledParameter>().WithTitle("Trigger hysteresis")
        .WithSourceParameter<TriggerHysteresisParameter>()
        .WithUnit(Unit.Percentage)
        .WithMinLimit(0)
        .WithMaxLimit(100)
        .WithNumberFormat(NumberFormat.OneDecimal);
}
