/*
 * Wraps a LongParameter as the typed input-signal-extension parameter for sub-index 2 and supplies
 * a static builder that ties it to the shared variable id and a display title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

/// <summary>
/// Represents the signal extension for pin 2.
/// </summary>
public class InputSignalExtensionParameter2 : LongParameterDecoratorBase, IInputSignalExtensionParameter2
{
    /// <summary>
    /// Hands the wrapped parameter to the decorator base; this class keeps no state of its own.
    /// </summary>
    public InputSignalExtensionParameter2(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Sub-index 2 is what tells this entry apart from its siblings, which use the same
    /// "V_SignalExtension" variable id with other sub-indices.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<InputSignalExtensionParameter2>()
        .WithVariableId("V_SignalExtension")
        .WithSubIndex(2)
        .WithTitle("Pin 2 (CH10)");
}
