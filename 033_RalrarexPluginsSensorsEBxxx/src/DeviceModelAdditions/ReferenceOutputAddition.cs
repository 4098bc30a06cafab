using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;

/// <summary>
/// Adds the reference output: its mode and length (with the states the model offers, where it
/// names them) and, where it runs over RS-422 (40010, whose help topic names it), the signal
/// priority.
/// </summary>
public class ReferenceOutputAddition(
    bool overRs422Available = false,
    IEnumerable<DeviceState> referenceModeStates = null,
    IEnumerable<DeviceState> referenceLengthStates = null) : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        var mode = AttachParameter<ReferenceModeParameter>();
        if (referenceModeStates != null)
            mode.WithOverwritingStates(referenceModeStates);
        var length = AttachParameter<ReferenceLengthParameter>();
        if (referenceLengthStates != null)
            length.WithOverwritingStates(referenceLengthStates);

        if (overRs422Available)
            AttachParameter<SignalPriorityParameter>();
    }
}
