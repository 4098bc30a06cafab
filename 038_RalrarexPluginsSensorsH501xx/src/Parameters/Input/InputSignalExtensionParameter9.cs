/*
 * Long-valued parameter for sub-index 9 of V_SignalExtension, built as a decorator around an
 * existing LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

public class InputSignalExtensionParameter9 : LongParameterDecoratorBase, IInputSignalExtensionParameter9
{
    /// <summary>
    /// Passes the wrapped parameter straight to the base; this class holds no state of its own.
    /// </summary>
    public InputSignalExtensionParameter9(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Returns a fresh builder typed to this class; it shares V_SignalExtension with sub-index 8
    /// and differs only in sub-index and title.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<InputSignalExtensionParameter9>()
            .WithVariableId("V_SignalExtension")
            .WithSubIndex(9)
            .WithTitle("Pin 4 (CH04)");
}
