using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The active units per revolution of an encoder with an electronic gear: while the gear is on,
/// the units per revolution (as without gear) times the gear's first value over its second (a
/// second value of 0 leaves them as they are).
/// </summary>
public class CalculatedActiveUnitsPerRevolutionWithElectronicGearParameter(CalculatedLongParameter parameter)
    : CalculatedActiveUnitsPerRevolutionParameter(parameter), ICalculatedActiveUnitsPerRevolutionWithElectronicGearParameter
{
    protected override double Calculate()
    {
        var unitsPerRevolution = base.Calculate();
        var divisor = GetSourceParameter<ElectronicGearValue2Parameter>().ScaledValue;
        return GetSourceParameter<ElectronicGearSwitchParameter>().IsStateActive(ElectronicGearSwitchParameter.States.On) && divisor != 0
            ? unitsPerRevolution * GetSourceParameter<ElectronicGearValue1Parameter>().ScaledValue / divisor
            : unitsPerRevolution;
    }

    public static new IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedLongParameterBuilder<CalculatedActiveUnitsPerRevolutionWithElectronicGearParameter> { Title = "Active units per revolution" };
    }
}
