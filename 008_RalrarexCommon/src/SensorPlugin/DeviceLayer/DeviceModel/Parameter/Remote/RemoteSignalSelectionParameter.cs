/*
 * Models the source selection of the remote operation as a state parameter with a single option.
 * The nested enum supplies that state, and its Description attribute carries the readable label.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Remote
{
    public class RemoteSignalSelectionParameter : StateParameterDecoratorBase, IRemoteSignalSelectionParameter
    {
        public RemoteSignalSelectionParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 2 of V_PV1_RemoteOperation; only raw value 1 is paired with a state, so no
            // other raw value gets a state from this builder.
            return new StateParameterBuilder<RemoteSignalSelectionParameter>().WithVariableId("V_PV1_RemoteOperation")
                                                                              .WithSubIndex(2)
                                                                              .WithTitle("Source")
                                                                              .WithState(
                                                                                  new DeviceState(
                                                                                      1,
                                                                                      States.SensorInputSignal));
        }

        public enum States
        {
            /// <summary>
            /// The mV/V in this label matches the unit RemoteSignalValueParameter uses for subindex
            /// 3 of the same variable.
            /// </summary>
            [Description("Sensor input signal (mV/V)")]
            SensorInputSignal
        }
    }
}
