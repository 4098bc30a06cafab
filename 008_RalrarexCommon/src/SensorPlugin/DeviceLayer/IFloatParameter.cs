/*
 * Numeric parameter with a read-write float value, beside the inherited double ScaledValue.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IFloatParameter : INumericParameter
    {
        float Value { get; set; }
    }
}
