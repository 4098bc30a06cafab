/*
 * Declares the teach mode as a state parameter on sub-index 1 of V_TiInfo and adds yes/no helpers
 * over its four states. Each helper asks the inherited IsStateActive, which the decorator base
 * hands to the wrapped StateParameter. The answers therefore reflect whatever state that parameter
 * currently holds.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class TeachModeParameter : StateParameterDecoratorBase, ITeachModeParameter
    {
        public TeachModeParameter(StateParameter parameter) : base(parameter)
        {
        }
        public bool IsDisabled()
        {
            return IsStateActive(States.Disabled);
        }

        public bool SinglePointIsActive()
        {
            return IsStateActive(States.SinglePoint);
        }

        public bool WindowIsActive()
        {
            return IsStateActive(States.Window);
        }

        public bool TwoPointIsActive()
        {
            return IsStateActive(States.TwoPoint);
        }

        /// <summary>
        /// Short-circuits, so when two point is active the window state is not queried.
        /// </summary>
        public bool TwoPointOrWindowIsActive()
        {
            return TwoPointIsActive() || WindowIsActive();
        }

        /// <summary>
        /// The first argument of each DeviceState, not the enum's ordinal, pairs a number with a
        /// flag. For example, 0 goes with Disabled, though Disabled is the fourth enum member, and
        /// 3 goes with TwoPoint, the second. No title is set in this builder.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new StateParameterBuilder<TeachModeParameter>()
                .WithVariableId("V_TiInfo")
                .WithSubIndex(1)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, States.Disabled),
                    new DeviceState(1, States.SinglePoint),
                    new DeviceState(2, States.Window),
                    new DeviceState(3, States.TwoPoint)
                });
        }

        public enum States
        {
            [Description("Single point")] SinglePoint,
            [Description("Two point")] TwoPoint,
            Window,
            Disabled
        }
    }
}
