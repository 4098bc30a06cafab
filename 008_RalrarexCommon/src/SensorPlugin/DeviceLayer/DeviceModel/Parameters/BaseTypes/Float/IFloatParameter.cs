/*
 * Holds the raw float Value, with ScaledValue from INumericParameter alongside. Offset, unit,
 * number format, factor and range can each come from another parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

public interface IFloatParameter : INumericParameter, IHaveOffsetProvidingParameter, IHaveUnitProvidingParameter, IHaveNumberFormatProvidingParameter, IHaveFactorProvidingParameter, IHaveRangeProvidingParameter
{
    float Value { get; set; }
}
