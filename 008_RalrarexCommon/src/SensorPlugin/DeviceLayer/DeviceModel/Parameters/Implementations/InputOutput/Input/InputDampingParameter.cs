/*
 * Models the sensor damping setting as a long-valued device parameter. It wraps a LongParameter
 * through the decorator base and exposes it through IInputDampingParameter. Its builder fixes the
 * variable id, sub-index 22, title, a seconds unit, a 0.001 factor and a three-decimal number
 * format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input;

public class InputDampingParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IInputDampingParameter
{
    /// <summary>
    /// Returns a new builder on each call. It is configured with an object initializer, not the
    /// fluent With methods that the scaler corner parameters use.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<InputDampingParameter>
        {
            Id = "V_Response_delay",
            SubIndex = 22,
            Title = "Sensor damping",
            Unit = Unit.Second,
            Factor = 0.001,
            NumberFormat = NumberFormat.DynamicThreeDecimal
        };
    }
}
