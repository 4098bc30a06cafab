namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

/// <summary>
/// Value is the raw float; ScaledValue applies the numeric properties.
/// </summary>
public interface IFloatParameter : INumericParameter
{
    float Value { get; set; }
}
