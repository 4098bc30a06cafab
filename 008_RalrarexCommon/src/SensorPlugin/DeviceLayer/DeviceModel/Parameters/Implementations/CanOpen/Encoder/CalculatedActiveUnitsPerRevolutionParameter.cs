using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The units per revolution an encoder's position counts in now: the measuring units per
/// revolution while the scaling function (bit 2 of the operating parameters) is on, else the
/// model's default units per revolution (or, without one, the measuring units per revolution).
/// </summary>
public class CalculatedActiveUnitsPerRevolutionParameter : CalculatedLongParameterDecoratorBase, ICalculatedActiveUnitsPerRevolutionParameter
{
    public CalculatedActiveUnitsPerRevolutionParameter(CalculatedLongParameter parameter) : base(parameter)
    {
        parameter.CalcScaledValueFunc = _ => Calculate();
    }

    protected virtual double Calculate()
    {
        var unitsPerRevolution = GetSourceParameter<IMeasuringUnitsPerRevolutionParameter>().ScaledValue;
        var scaling = GetSourceParameter<IOperatingParametersParameter>().GetStateForBitIndex(OperatingParametersParameter.ScalingBit);
        return scaling || !HasSourceParameter<DefaultUnitsPerRevolutionParameter>()
            ? unitsPerRevolution
            : GetSourceParameter<DefaultUnitsPerRevolutionParameter>().ScaledValue;
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedLongParameterBuilder<CalculatedActiveUnitsPerRevolutionParameter> { Title = "Active units per revolution" };
    }
}
