/*
 * Wraps a LongParameter as the typed input-signal-extension parameter for sub-index 3 and supplies
 * a static builder that ties it to the shared variable id and a display title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;

/// <summary>
/// Represents the signal extension for pin 4.
/// </summary>
public class InputSignalExtensionParameter3 : LongParameterDecoratorBase, IInputSignalExtensionParameter3
{
    /// <summary>
    /// Hands the wrapped parameter to the decorator base; this class keeps no state of its own.
    /// </summary>
    public InputSignalExtensionParameter3(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Sub-index 3 is what tells this entry apart from its siblings, which use the same
    /// "V_SignalExtension" variable id with other sub-indices.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<InputSignalExtensionParameter3>()
        .WithVariableId("V_SignalExtension")
        .WithSubIndex(3)
        .WithTitle("Pin 4 (CH01)");
}
