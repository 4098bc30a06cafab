using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching
{
    /// <summary>
    /// Wraps a state parameter and exposes one query per teach outcome, so callers need not compare
    /// raw device values.
    /// </summary>
    public class TeachStateParameter : StateParameterDecoratorBase, ITeachStateParameter
    {
        /// <summary>
        /// These enum numbers are local indexes only. The device value for each state comes from
        /// the builder below, and the two numberings differ.
        /// </summary>
        public enum States
        {
            [Description("Teach SP 1 succeeded")]
            Sp1Succeeded = 0,

            [Description("Teach SP 2 succeeded")]
            Sp2Succeeded = 1,

            [Description("Teach SP 1 & SP 2 succeeded")]
            Sp1Sp2Succeeded = 2,

            [Description("Wait for command")]
            WaitForCommand = 3,

            Success = 4,

            Busy = 5,

            Error = 6,

            Idle = 7
        }

        public TeachStateParameter(StateParameter parameter) : base(parameter)
        {
        }

        public bool Sp1SucceededStateIsActive()
        {
            return IsStateActive(States.Sp1Succeeded);
        }

        public bool Sp2SucceededStateIsActive()
        {
            return IsStateActive(States.Sp2Succeeded);
        }

        public bool Sp1Sp2SucceededStateIsActive()
        {
            return IsStateActive(States.Sp1Sp2Succeeded);
        }

        public bool WaitForCommandStateIsActive()
        {
            return IsStateActive(States.WaitForCommand);
        }

        public bool BusyStateIsActive()
        {
            return IsStateActive(States.Busy);
        }

        public bool ErrorStateIsActive()
        {
            return IsStateActive(States.Error);
        }

        public bool IdleStateIsActive()
        {
            return IsStateActive(States.Idle);
        }

        /// <summary>
        /// Reads sub-index 1 of V_TeachStatus. Device value 0 maps to Idle, while Idle is 7 in the
        /// enum, so never cast a raw device value to States.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new StateParameterBuilder<TeachStateParameter>()
                .WithVariableId("V_TeachStatus")
                .WithSubIndex(1)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, TeachStateParameter.States.Idle),
                    new DeviceState(1, TeachStateParameter.States.Sp1Succeeded),
                    new DeviceState(2, TeachStateParameter.States.Sp2Succeeded),
                    new DeviceState(3, TeachStateParameter.States.Sp1Sp2Succeeded),
                    new DeviceState(4, TeachStateParameter.States.WaitForCommand),
                    new DeviceState(5, TeachStateParameter.States.Busy),
                    new DeviceState(7, TeachStateParameter.States.Error)
                });
        }
    }
}
