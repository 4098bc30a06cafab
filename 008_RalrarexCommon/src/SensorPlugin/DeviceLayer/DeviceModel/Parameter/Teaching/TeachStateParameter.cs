/*
 * Reports a device's teach status as a LongParameter read from sub-index 1 of V_TeachStatus. The
 * enum names far more results than the builder maps: only seven raw values get a state, and the
 * rest of the 34 members stay unmapped here. Each StateIsActive helper checks one member through
 * the inherited IsStateActive, so callers can poll teach progress without naming the enum.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class TeachStateParameter : LongParameterDecoratorBase, ITeachStateParameter
    {
        /// <summary>
        /// Enum numbers are not raw device values. The builder maps raw 1 to Sp1Succeeded, whose
        /// enum number is 0, and raw 0 to Idle, whose enum number is 7.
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

            Idle = 7,

            /// <summary>
            /// Ready to run a dynamic teach, which the dynamic teach start waits for; no device
            /// value of this layout maps to it.
            /// </summary>
            ReadyToRun = 8,

            [Description("Teach SP 1 TP 1 succeeded")]
            TeachSp1Tp1 = 9,

            [Description("Minimum limit error")]
            MinLimitError = 10,

            [Description("Maximum limit error")]
            MaxLimitError = 11,

            Teaching = 12,

            [Description("Adjusting set point 1")]
            AdjustingSetPoint1 = 13,

            [Description("Adjusting set point 2")]
            AdjustingSetPoint2 = 14,

            [Description("Apply in progress")]
            ApplyInProgress = 15,

            [Description("Apply failed")]
            ApplyUnknownError = 16,

            Ble = 17,

            [Description("Displayed during normal operation")]
            DisplayedDuringNormalOperation = 18,

            [Description("Applied")]
            DoneApplySuccess = 19,

            Failed = 20,

            More = 21,

            [Description("Not set")]
            NotSet = 22,

            Ok = 23,

            [Description("Teach response received")]
            ReceivedTeachResponse = 24,

            [Description("Response error")]
            ResponseError = 25,

            [Description("Response success")]
            ResponseSuccess = 26,

            [Description("Running")]
            RunningInProgress = 27,

            [Description("Set point 1")]
            SetPoint1 = 28,

            [Description("Set point 1 in process")]
            SetPoint1InProcess = 29,

            [Description("Set point 2")]
            SetPoint2 = 30,

            /// <summary>
            /// A reset of the teach is done (ULxx); shown with no text.
            /// </summary>
            ResetDone = 31,

            // The background teach results the Minetro names.
            [Description("Teaching IO")]
            Ble_TeachingIordIsIo = 32,
            [Description("Teaching not IO")]
            Ble_TeachingIordIsNio = 33
        }

        public TeachStateParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Each helper from here down to IdleStateIsActive passes exactly one member to
        /// IsStateActive; none of them tests two members together.
        /// </summary>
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

        /// <summary>
        /// GetBuilder maps no raw value to Success, so for a parameter built there this check has
        /// no device value behind it. Raw 4 goes to WaitForCommand instead.
        /// </summary>
        public bool SuccessStateIsActive()
        {
            return IsStateActive(States.Success);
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
        /// Maps raw 0 to Idle, 1 to Sp1Succeeded, 2 to Sp2Succeeded, 3 to Sp1Sp2Succeeded, 4 to
        /// WaitForCommand, 5 to Busy and 7 to Error. Raw 6 and anything above 7 map to no state.
        /// Changing these pairs changes what every StateIsActive helper reports.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<TeachStateParameter>()
                .WithVariableId("V_TeachStatus")
                .WithSubIndex(1)
                .WithState(0, States.Idle)
                .WithState(1, States.Sp1Succeeded)
                .WithState(2, States.Sp2Succeeded)
                .WithState(3, States.Sp1Sp2Succeeded)
                .WithState(4, States.WaitForCommand)
                .WithState(5, States.Busy)
                .WithState(7, States.Error);
        }
    }
}
