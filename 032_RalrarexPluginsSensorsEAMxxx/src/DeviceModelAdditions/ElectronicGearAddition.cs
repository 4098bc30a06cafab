using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

namespace Ralrarex.Plugins.Sensors.EAMxxx.DeviceModelAdditions;

/// <summary>
/// The electronic gear of an encoder: its switch and its two values, the sub-indices 1 to 3 of the
/// gear object the model names. A value shows its raw number times the slope plus the offset.
/// </summary>
public class ElectronicGearAddition(double valueSlope, double valueOffset, string variableId) : DeviceModelAdditionBase
{
    public double ValueSlope { get; } = valueSlope;

    public double ValueOffset { get; } = valueOffset;

    public override void AttachParameters()
    {
        AttachParameter<ElectronicGearSwitchParameter>().WithVariableId(variableId);
        AttachParameter<ElectronicGearValue1Parameter>().WithVariableId(variableId).WithFactor(ValueSlope)
            .WithInitializer(parameter => ((ElectronicGearValue1Parameter)parameter).Offset = ValueOffset);
        AttachParameter<ElectronicGearValue2Parameter>().WithVariableId(variableId).WithFactor(ValueSlope)
            .WithInitializer(parameter => ((ElectronicGearValue2Parameter)parameter).Offset = ValueOffset);
    }
}
