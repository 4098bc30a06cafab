/*
 * Long-valued parameter for sub-index 8 of V_SignalExtension, built as a decorator around an
 * existing LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputSignalExtensionParameter8 : LongParameterDecoratorBase, IInputSignalExtensionParameter8
{
    /// <summary>
    /// Forwards the wrapped parameter to the decorator base and adds no fields of its own.
    /// </summary>
    public InputSignalExtensionParameter8(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Each call returns a new builder typed to this class; sub-index 8 is what separates it from
    /// sub-index 9 under the same variable id.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<InputSignalExtensionParameter8>()
            .WithVariableId("V_SignalExtension")
            .WithSubIndex(8)
            .WithTitle("Pin 2 (CH13)");
}
