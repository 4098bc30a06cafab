using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;

/// <summary>
/// Adds the two outputs A and B (output 1 and 2 of V_InputOutputSettings and
/// V_InputOutputStartupSettings): function, mode, start-up state, hold and test time, which the
/// input/output and output A/B documents and groups read.
/// </summary>
public class OutputABAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<Output1FunctionParameter>();
        AttachParameter<Output1ModeParameter>();
        AttachParameter<Output1StartupStateParameter>();
        AttachParameter<Output1StartupHoldStateParameter>();
        AttachParameter<Output1StartupHoldTimeParameter>();
        AttachParameter<Output1StartupTestTimeParameter>();

        AttachParameter<Output2FunctionParameter>();
        AttachParameter<Output2ModeParameter>();
        AttachParameter<Output2StartupStateParameter>();
        AttachParameter<Output2StartupHoldStateParameter>();
        AttachParameter<Output2StartupHoldTimeParameter>();
        AttachParameter<Output2StartupTestTimeParameter>();
    }
}
