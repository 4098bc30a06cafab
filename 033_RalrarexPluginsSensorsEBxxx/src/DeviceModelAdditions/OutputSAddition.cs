using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;

/// <summary>
/// Adds the switching output S: output 1's function with the states the model offers, its mode,
/// start-up state and hold time, and the circuit, debounce time and start-up pulse of
/// V_DIDOSettings and V_DIDOStartupSettings.
/// </summary>
public class OutputSAddition(IEnumerable<DeviceState> output1FunctionStates, bool protocolEditorVisible = false)
    : DeviceModelAdditionBase
{
    /// <summary>
    /// As the model hands it in; nothing in this version shows a protocol editor.
    /// </summary>
    public bool ProtocolEditorVisible { get; } = protocolEditorVisible;

    public override void AttachParameters()
    {
        AttachParameter<Output1FunctionParameter>().WithOverwritingStates(output1FunctionStates);
        AttachParameter<Output1ModeParameter>();
        AttachParameter<Output1StartupHoldStateParameter>();
        AttachParameter<Output1StartupHoldTimeParameter>();

        AttachParameter<OutputCircuitParameter>();
        AttachParameter<OutputDebounceTimeParameter>();
        AttachParameter<OutputStartupPulseDelayParameter>();
        AttachParameter<OutputStartupPulseTimeParameter>();
    }
}
