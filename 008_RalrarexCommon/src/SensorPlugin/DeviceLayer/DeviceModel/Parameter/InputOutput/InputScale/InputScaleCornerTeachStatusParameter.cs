/*
 * Reads sub-index 2 of V_PV_2PointScalerTeach as the result of a corner teach, and pairs the
 * device's signed result codes with States members. Sub-index 1 of the same variable holds the
 * teach mode. GetBuilder registers one DeviceState per known code, and each member's Description
 * attribute gives its display text.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale
{
    public class InputScaleCornerTeachStatusParameter : LongParameterDecoratorBase, IInputScaleCornerTeachStatusParameter
    {
        /// <summary>
        /// Declaration order gives these members the values 0 (OutputExceedsLimit) to 8
        /// (ReadyForTeachIn). These values have no relation to the device codes, which are set only
        /// by the DeviceState pairs in GetBuilder, so never cast a device value to States.
        /// </summary>
        public enum States
        {
            [Description("Output exceeds limit")]
            OutputExceedsLimit,

            [Description("Output higher than max. limit")]
            OutputHigherThanMaxLimit,

            [Description("Output lower than min. limit")]
            OutputLowerThanMinLimit,

            [Description("Output higher than upper point")]
            OutputHigherThanUpperPoint,

            [Description("Output lower than lower point")]
            OutputLowerThanLowerPoint,

            [Description("Input higher than upper point")]
            InputHigherThanUpperPoint,

            [Description("Input lower than lower point")]
            InputLowerThanLowerPoint,

            [Description("Success")]
            Success,
            /// <summary>
            /// The corner teach status of the Selrivan plugin before a teach.
            /// </summary>
            [Description("Ready for teach-in")]
            ReadyForTeachIn
        }

        /// <summary>
        /// The pairs run from -40013 up to 40013 and are symmetric: a code and its negation give
        /// the same member. For example, both -40009 and 40009 give OutputHigherThanUpperPoint, and
        /// 0 alone gives Success.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<InputScaleCornerTeachStatusParameter>()
                .WithVariableId("V_PV_2PointScalerTeach")
                .WithSubIndex(2)
                .WithState(new DeviceState(-40013, States.OutputExceedsLimit))
                .WithState(new DeviceState(-40011, States.OutputHigherThanMaxLimit))
                .WithState(new DeviceState(-40010, States.OutputLowerThanMinLimit))
                .WithState(new DeviceState(-40009, States.OutputHigherThanUpperPoint))
                .WithState(new DeviceState(-40008, States.OutputLowerThanLowerPoint))
                .WithState(new DeviceState(-40007, States.InputHigherThanUpperPoint))
                .WithState(new DeviceState(-40006, States.InputLowerThanLowerPoint))
                .WithState(new DeviceState(0, States.Success))
                .WithState(new DeviceState(40006, States.InputLowerThanLowerPoint))
                .WithState(new DeviceState(40007, States.InputHigherThanUpperPoint))
                .WithState(new DeviceState(40008, States.OutputLowerThanLowerPoint))
                .WithState(new DeviceState(40009, States.OutputHigherThanUpperPoint))
                .WithState(new DeviceState(40010, States.OutputLowerThanMinLimit))
                .WithState(new DeviceState(40011, States.OutputHigherThanMaxLimit))
                .WithState(new DeviceState(40013, States.OutputExceedsLimit));
        }

        public InputScaleCornerTeachStatusParameter(LongParameter parameter) : base(parameter)
        {
        }
    }
}
