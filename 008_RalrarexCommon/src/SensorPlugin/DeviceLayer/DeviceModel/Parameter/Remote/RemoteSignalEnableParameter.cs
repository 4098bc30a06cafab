/*
 * Models the remote-operation enable switch as a two-state parameter. GetBuilder pairs raw device
 * values with the nested States enum, and IsEnabled and IsDisabled test the current state flag
 * against those enum members.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Remote
{
    public class RemoteSignalEnableParameter : StateParameterDecoratorBase, IRemoteSignalEnableParameter
    {
        public RemoteSignalEnableParameter(StateParameter parameter) : base(parameter)
        {
        }

        public bool IsEnabled()
        {
            // True only when the current flag equals Enabled, which the builder pairs with raw
            // value 1.
            return ActualStateFlag.Equals(States.Enabled);
        }
        
        // ReSharper disable once UnusedMember.Global
        public bool IsDisabled()
        {
            // Not simply the negation of IsEnabled: if the flag holds neither enum member, both
            // checks return false.
            return ActualStateFlag.Equals(States.Disabled);
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 1 of V_PV1_RemoteOperation; subindices 2 and 3 of the same variable belong
            // to RemoteSignalSelectionParameter and RemoteSignalValueParameter.
            return new StateParameterBuilder<RemoteSignalEnableParameter>().WithVariableId("V_PV1_RemoteOperation")
                                                                           .WithSubIndex(1)
                                                                           .WithTitle("Enable")
                                                                           .WithState(
                                                                               new DeviceState(1, States.Enabled))
                                                                           .WithState(
                                                                               new DeviceState(0, States.Disabled));
        }

        /// <summary>
        /// Enum order does not give the device value: Enabled is ordinal 0 but raw 1, so any change
        /// must go through the DeviceState pairs.
        /// </summary>
        public enum States
        {
            Enabled,
            Disabled
        }
    }
}
