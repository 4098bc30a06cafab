/*
 * Extension methods attach fixed tables of raw values and labels to any parameter builder, and the
 * two enums nested here supply the labels. Each method returns the same builder, so the calls
 * chain after WithTitle. Because the measurement-range parameters share one method, every one of
 * them gets an identical table, and a change here reaches them all.
 */
using System.ComponentModel;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public static class StateParameterExtensions
{
    public static IDeviceParameterBuilder AddTemperatureCompensationMeasurementRangeParameterStates(
        this IDeviceParameterBuilder builder)
    {

        // Raw values are the range's upper limit in tenths of mS/cm, not the enum's ordinal. For
        // example, 10000 maps to Range1000mS, which is "0 to 1000 mS/cm" with ordinal 0. At the
        // other end, 5 maps to Range05mS, which is 0.5 mS/cm shown as "0 to 500 µS/cm" with
        // ordinal 13.
        return builder
            .WithState(10000, TemperatureCompensationMeasurementRangeParameterStates.Range1000mS)
            .WithState(5000, TemperatureCompensationMeasurementRangeParameterStates.Range500mS)
            .WithState(3000, TemperatureCompensationMeasurementRangeParameterStates.Range300mS)
            .WithState(2000, TemperatureCompensationMeasurementRangeParameterStates.Range200mS)
            .WithState(1000, TemperatureCompensationMeasurementRangeParameterStates.Range100mS)
            .WithState(500, TemperatureCompensationMeasurementRangeParameterStates.Range50mS)
            .WithState(300, TemperatureCompensationMeasurementRangeParameterStates.Range30mS)
            .WithState(200, TemperatureCompensationMeasurementRangeParameterStates.Range20mS)
            .WithState(100, TemperatureCompensationMeasurementRangeParameterStates.Range10mS)
            .WithState(50, TemperatureCompensationMeasurementRangeParameterStates.Range5mS)
            .WithState(30, TemperatureCompensationMeasurementRangeParameterStates.Range3mS)
            .WithState(20, TemperatureCompensationMeasurementRangeParameterStates.Range2mS)
            .WithState(10, TemperatureCompensationMeasurementRangeParameterStates.Range1mS)
            .WithState(5, TemperatureCompensationMeasurementRangeParameterStates.Range05mS);

    }


    public static IDeviceParameterBuilder AddOutputAlarmBehaviorStates(
        this IDeviceParameterBuilder builder)
    {
        // Here raw values and enum ordinals match one to one, from 0 through 4.
        return builder
            .WithState(0, OutputAlarmBehaviorStates.None)
            .WithState(1, OutputAlarmBehaviorStates.High)
            .WithState(2, OutputAlarmBehaviorStates.Low)
            .WithState(3, OutputAlarmBehaviorStates.HighImpedance)
            .WithState(4, OutputAlarmBehaviorStates.Freeze);
    }

    /// <summary>
    /// Ordinals run from 0 to 13, going from the widest range to the narrowest. They differ from
    /// the raw device values that AddTemperatureCompensationMeasurementRangeParameterStates
    /// assigns.
    /// </summary>
    public enum TemperatureCompensationMeasurementRangeParameterStates
    {
        [Description("0 to 1000 mS/cm")]
        Range1000mS = 0,

        [Description("0 to 500 mS/cm")]
        Range500mS = 1,

        [Description("0 to 300 mS/cm")]
        Range300mS = 2,

        [Description("0 to 200 mS/cm")]
        Range200mS = 3,

        [Description("0 to 100 mS/cm")]
        Range100mS = 4,

        [Description("0 to 50 mS/cm")]
        Range50mS = 5,

        [Description("0 to 30 mS/cm")]
        Range30mS = 6,

        [Description("0 to 20 mS/cm")]
        Range20mS = 7,

        [Description("0 to 10 mS/cm")]
        Range10mS = 8,

        [Description("0 to 5 mS/cm")]
        Range5mS = 9,

        [Description("0 to 3 mS/cm")]
        Range3mS = 10,

        [Description("0 to 2 mS/cm")]
        Range2mS = 11,

        [Description("0 to 1 mS/cm")]
        Range1mS = 12,

        /// <summary>
        /// The member is named in mS but described in µS/cm, because its raw value of 5 equals 0.5
        /// mS/cm.
        /// </summary>
        [Description("0 to 500 µS/cm")]
        Range05mS = 13
    }

    /// <summary>
    /// Descriptions give the display text, and HighImpedance is shown as OFF.
    /// </summary>
    public enum OutputAlarmBehaviorStates
    {
        [Description("No alarm behavior")]
        None = 0,

        [Description("High-active")]
        High = 1,

        [Description("Low-active")]
        Low = 2,

        [Description("OFF (high impedance)")]
        HighImpedance = 3,

        [Description("Freeze")]
        Freeze = 4,
    }
}
