/*
 * Wraps a long-valued device parameter that selects what an analog output carries. It adds one
 * typed check per listed state, each delegating to the base class's IsStateActive with the
 * matching States member. The static GetBuilder ties the type to variable
 * "V_AnalogOutputSettings", sub-index 1, titled "Source".
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;

public class AnalogOutputSourceParameter : LongParameterDecoratorBase, IAnalogOutputSourceParameter
{
    public AnalogOutputSourceParameter(LongParameter parameter)
        : base(parameter)
    {
        // nothing to do
    }

    #region Parameter states

    /// <summary>
    /// Title and Description attributes give display text for each member. No member has an
    /// explicit value, so numbers follow declaration order: ProcessValue is 0, Off is 6, and
    /// AbsolutePressure through LevelInterfaceRadar take 7 to 13. Inserting or reordering a member
    /// shifts every later number.
    /// </summary>
    public enum States
    {
        [Title("Process Value")]
        [Description("Process value")]
        ProcessValue,

        [Title("Min. Process Value")]
        [Description("Min. process value")]
        MinProcessValue,

        [Title("Max. Process Value")]
        [Description("Max. process value")]
        MaxProcessValue,

        [Title("Peak-Peak Process Value")]
        [Description("Peak-Peak process value")]
        PeakPeakProcessValue,

        [Title("S&H Process Value")]
        [Description("S&H process value")]
        SampleAndHoldProcessValue,

        [Title("S&H Delta Process Value")]
        [Description("S&H delta process value")]
        SampleAndHoldDeltaProcessValue,

        [Title("Off (Analog Output Alarm)")]
        [Description("Off (analog output alarm)")]
        Off,

        /// <summary>
        /// The sources of the pressure transmitter plugin's analog outputs, with the raw values it gives them.
        /// </summary>
        AbsolutePressure,
        /// <summary>
        /// These members carry no Title or Description, and no check method below covers them.
        /// </summary>
        SealPressure,
        DifferentialPressure,
        LevelInterfaceCenter,
        LevelInterfaceLimit,
        LevelInterfaceTdr,
        LevelInterfaceRadar
    }
    #endregion

    #region State abbreviations

    public bool IsProcessValueActive()
    {
        return IsStateActive(States.ProcessValue);
    }

    public bool IsMinProcessValueActive()
    {
        return IsStateActive(States.MinProcessValue);
    }

    public bool IsMaxProcessValueActive()
    {
        return IsStateActive(States.MaxProcessValue);
    }

    public bool IsPeakPeakProcessValueActive()
    {
        return IsStateActive(States.PeakPeakProcessValue);
    }

    public bool IsSampleAndHoldProcessValueActive()
    {
        return IsStateActive(States.SampleAndHoldProcessValue);
    }

    public bool IsSampleAndHoldDeltaProcessValueActive()
    {
        return IsStateActive(States.SampleAndHoldDeltaProcessValue);
    }

    /// <summary>
    /// Inactive here means only that the Off state is the active one.
    /// </summary>
    public bool IsInactive()
    {
        return IsStateActive(States.Off);
    }

    #endregion

    #region Builder

    /// <summary>
    /// The "new" modifier hides the base class's static GetBuilder, so a call made through this
    /// type returns this builder. Unlike the teach-mode builder, no WithState calls are made here.
    /// </summary>
    public static new IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AnalogOutputSourceParameter>()
            .WithVariableId("V_AnalogOutputSettings")
            .WithSubIndex(1)
            .WithTitle("Source");
    }

    #endregion
}
