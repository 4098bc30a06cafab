using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;

/// <summary>
/// Adds the square wave output of V_SquarewaveOutput: its circuit (with the states the model
/// offers, where it names them), current and hysteresis width, and the minimum edge distance where
/// the output runs over RS-422 (the models whose help topic names no minimum edge distance, 40003
/// and 40010, pass false).
/// </summary>
public class SquareWaveOutputAddition(bool primary, bool overRs422Available, IEnumerable<DeviceState> circuitStates = null)
    : DeviceModelAdditionBase
{
    /// <summary>
    /// As the model hands it in (false on 40003 only); nothing in this version reads it.
    /// </summary>
    public bool Primary { get; } = primary;

    public override void AttachParameters()
    {
        var circuit = AttachParameter<SquareWaveOutputCircuitParameter>();
        if (circuitStates != null)
            circuit.WithOverwritingStates(circuitStates);
        AttachParameter<SquareWaveOutputCurrentParameter>();
        AttachParameter<HysteresisWidthParameter>();

        if (overRs422Available)
            AttachParameter<MinEdgeDistanceParameter>();
    }
}
