/*
 * Exposes a long-valued device parameter as a sensor type class chosen from a fixed set of states.
 * The class decorates an existing LongParameter, and GetBuilder describes how such a parameter is
 * created, with its variable id, title and allowed states taken from the States enum.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;

public class SensorTypeClassParameter : LongParameterDecoratorBase, ISensorTypeClassParameter
{
    #region Parameter States

    /// <summary>
    /// Each member's numeric value, 0 to 4, is the long value the parameter holds for that state,
    /// and its Description attribute carries the label text.
    /// </summary>
    public enum States
    {
        [Description("RTD")]
        Rtd = 0,
        [Description("T/C")]
        Tc = 1,
        [Description("mV")]
        Mv = 2,
        [Description("Ohm")]
        Ohm = 3,
        [Description("Ohm (Potmeter)")]
        PotMeter = 4,
    }

    #endregion

    public SensorTypeClassParameter(LongParameter parameter) : base(parameter) { }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The builder's type argument is this decorator, so built parameters are wrapped as
        // SensorTypeClassParameter.
        return new LongParameterBuilder<SensorTypeClassParameter>()
                .WithVariableId("SensorTypeClass")
                .WithTitle("Sensor type class")
                .WithStates<States>()
                ;
    }
}
