/*
 * Describes the teach status of the analog output scaler as a long device parameter and supplies
 * the builder that creates it. GetBuilder binds sub-index 2 of V_PV_AnalogOutputScalerTeach, pairs
 * raw result codes with States members, and sets the title. The constructor only hands the built
 * LongParameter to the decorator base.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;

public class AnalogOutputTeachStatusParameter : LongParameterDecoratorBase, IAnalogOutputTeachStatusParameter {

    /// <summary>
    /// Members get the implicit values 0 to 7 in declaration order, so those integers are not the
    /// device codes. Each member is paired with its codes by name in GetBuilder, and each
    /// Description attribute holds the readable text for it.
    /// </summary>
    public enum States {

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
        Success
    } 

    /// <summary>
    /// Adds nothing beyond passing the wrapped parameter to LongParameterDecoratorBase.
    /// </summary>
    public AnalogOutputTeachStatusParameter(LongParameter parameter) : base(parameter) { }

    /// <summary>
    /// Every nonzero code is listed twice, once with each sign, for the same state, and 0 alone
    /// maps to Success. For example, both -40009 and 40009 map to OutputHigherThanUpperPoint, and
    /// both -40013 and 40013 map to OutputExceedsLimit. A new code therefore needs both of its
    /// signed entries to keep the table symmetric.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<AnalogOutputTeachStatusParameter>()
            .WithVariableId("V_PV_AnalogOutputScalerTeach")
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
            .WithState(new DeviceState(40013, States.OutputExceedsLimit))
            .WithTitle("Teach status");
}
