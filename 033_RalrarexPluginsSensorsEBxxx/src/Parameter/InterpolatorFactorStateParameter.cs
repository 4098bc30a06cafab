/*
 * Exposes the interpolation factor, sub-index 1 of the V_InterpolSetting variable, as a long
 * parameter with a fixed set of named states. GetBuilder describes where the value lives and
 * attaches the list from CreateStates. The class is the builder's type argument, and its
 * constructor only hands the wrapped LongParameter to the decorator base.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

public class InterpolatorFactorStateParameter : LongParameterDecoratorBase, IInterpolatorFactorStateParameter
{
    /// <summary>
    /// Each member carries its display text in a Description attribute. Ordinals run from 0 to 8
    /// and are not the device values: _8fold is ordinal 5 but device value 8, so casting a member
    /// to a number does not give the value to write.
    /// </summary>
    public enum States
    {
        [Description("1-fold")]
        _1fold,

        [Description("2-fold")]
        _2fold,

        [Description("3-fold")]
        _3fold,

        [Description("4-fold")]
        _4fold,

        [Description("5-fold")]
        _5fold,

        [Description("8-fold")]
        _8fold,

        [Description("10-fold")]
        _10fold,

        [Description("12-fold")]
        _12fold,

        [Description("16-fold")]
        _16fold
    }

    public InterpolatorFactorStateParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Builds a new list on each call, pairing each device value with its enum member. The values
    /// 6, 7, 9, 11 and 13 to 15 have no entry.
    /// </summary>
    public static IEnumerable<DeviceState> CreateStates()
    {
        return new List<DeviceState>
        {
            new(1, States._1fold, null),
            new(2, States._2fold, null),
            new(3, States._3fold, null),
            new(4, States._4fold, null),
            new(5, States._5fold, null),
            new(8, States._8fold, null),
            new(10, States._10fold, null),
            new(12, States._12fold, null),
            new(16, States._16fold, null)
        };
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<InterpolatorFactorStateParameter>()
            .WithVariableId("V_InterpolSetting")
            .WithSubIndex(1)
            .WithTitle("Factor")
            .WithOverwritingStates(CreateStates())
            ;
    }
}
