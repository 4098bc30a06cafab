using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    /// <summary>
    /// The second switching output of the UF300 models: its circuit and source, at sub-indices 11
    /// and 12 of V_OutputSettings (as DigitalOutput2Addition), with the sources of output 1 in
    /// UF300DeviceModelBase (the channel number times 100).
    /// </summary>
    public class UF300DigitalOutput2Addition : DeviceModelAdditionBase, IDigitalOutput2Addition
    {
        public override void AttachParameters()
        {
            AttachParameter<DigitalOutput2CircuitParameter>()
                .WithVariableId("V_OutputSettings")
                .WithSubIndex(11);

            AttachParameter<DigitalOutput2SourceParameter>()
                .WithVariableId("V_OutputSettings")
                .WithSubIndex(12)
                .WithState(new DeviceState(100, DigitalOutputSourceParameterBase.States.Ssc1))
                .WithState(new DeviceState(200, DigitalOutputSourceParameterBase.States.Ssc2))
                .WithState(new DeviceState(400, DigitalOutputSourceParameterBase.States.Ssc4));
        }
    }
}
