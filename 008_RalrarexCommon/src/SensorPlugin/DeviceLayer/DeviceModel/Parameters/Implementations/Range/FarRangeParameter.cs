/*
 * Exposes the far end of the measurement range as its own float parameter type by wrapping a
 * FloatParameter, and provides a builder that sets its Id, SubIndex and Title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
public class FarRangeParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IFarRangeParameter {
    public static IDeviceParameterBuilder GetBuilder() {
        // The Id is shared with the near limit, and SubIndex 2 marks this as the far value, where
        // the near limit uses 1.
        return new FloatParameterBuilder<FarRangeParameter> {
            Id = "V_MeasurementRange", SubIndex = 2, Title = "Far limit",
        };
    }
}
