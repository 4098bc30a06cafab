/*
 * Exposes the near end of the measurement range as its own float parameter type by wrapping a
 * FloatParameter, and provides a builder that sets its Id, SubIndex and Title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
public class NearRangeParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), INearRangeParameter {
    public static IDeviceParameterBuilder GetBuilder() {
        // SubIndex 1 tells this value apart from the far limit, which uses the same Id with
        // SubIndex 2.
        return new FloatParameterBuilder<NearRangeParameter> {
            Id = "V_MeasurementRange", SubIndex = 1, Title = "Near limit",
        };
    }
}
