/*
 * Binds the second digital output's circuit type, its switching source and the red LED mode to
 * device variables. Each parameter replaces its default states with a table that maps raw device
 * values to named states. The circuit and source parameters share V_DIDOSettings at subindices 11
 * and 12.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.OTxxx.DeviceModelAdditions;

public class DigitalOutput2CircuitParameterAddition : DeviceModelAdditionBase
{
    /// <summary>
    /// Raw device values for the output source states. They are protected so that derived classes
    /// can reuse them.
    /// </summary>
    protected const int Ssc2DigitalOutputState = 200;
    protected const int Ssc4DigitalOutputState = 400;
    protected const int AlarmDigitalOutputState = 1701;
    protected const int QualityDigitalOutputState = 1702;
    
    public override void AttachParameters()
    {
        // Raw values 1, 2 and 3 select normally open, normally closed, or both.
        DeviceModel.AttachParameter<DigitalOutput2CircuitParameter>()
            .WithVariableId("V_DIDOSettings")
            .WithSubIndex(11)
            .WithOverwritingStates(new[]
            {
                new DeviceState(
                    1,
                    DigitalOutputCircuitParameterBase.States.NormallyOpen),
                new DeviceState(
                    2,
                    DigitalOutputCircuitParameterBase.States.NormallyClosed),
                new DeviceState(
                    3,
                    DigitalOutputCircuitParameterBase.States.NormalyOpenAndNormalyClose)
            });
        // The source states use the raw value constants declared above, not small sequential
        // numbers.
        DeviceModel.AttachParameter<DigitalOutput2SourceParameter>()
            .WithVariableId("V_DIDOSettings")
            .WithSubIndex(12)
            .WithOverwritingStates(new[]
            {
                new DeviceState(Ssc2DigitalOutputState,
                    DigitalOutputSourceParameterBase.States.Ssc2),
                new DeviceState(Ssc4DigitalOutputState,
                    DigitalOutputSourceParameterBase.States.Ssc4),
                new DeviceState(AlarmDigitalOutputState,
                    DigitalOutputSourceParameterBase.States.Alarm),
                new DeviceState(QualityDigitalOutputState,
                    DigitalOutputSourceParameterBase.States.Quality)
            });
        // No variable ID is given here, only subindex 32. Raw value 0 maps to the SsIndication
        // state, and 1 and 2 map to the power signal and overcurrent states.
        DeviceModel.AttachParameter<RedLedModeParameter>()
            .WithOverwritingStates(new[]
            {
                new DeviceState(1, LedModeParameterBase.States.PowerSignal),
                new DeviceState(0, LedModeParameterBase.States.SsIndication),
                new DeviceState(2, LedModeParameterBase.States.Ssc24vOutput89mAOverCurrent)
            })
            .WithSubIndex(32);
    }
}
