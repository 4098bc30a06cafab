/*
 * Exposes the device's byte order setting as a long-valued parameter bound to the variable
 * "V_DataFormat". Raw value 0 maps to the high/low order and raw value 1 to the low/high order.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;


namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

public class DataFormatParameter : LongParameterDecoratorBase, IDataFormatParameter
{
	public DataFormatParameter(LongParameter parameter) : base(parameter)
	{
	}

    /// <summary>
    /// As in the other state enums, None = 0 has no DeviceState, so each member sits one above its
    /// raw value.
    /// </summary>
    public enum States
    {
        None = 0,

        [Description("Byte seq. high/low (Motorola)")]
        Motorola = 1,

        [Description("Byte seq. low/high (Intel)")]
		Intel = 2
    }

    public static IDeviceParameterBuilder GetBuilder()
	{
		// A raw value of 0 maps to Motorola (high byte first) and 1 maps to Intel (low byte
		// first). No other raw value is listed.
		return new LongParameterBuilder<DataFormatParameter>()
			.WithVariableId("V_DataFormat")
			.WithTitle("Data format")
			.WithOverwritingStates(
			[
               new DeviceState(0, States.Motorola),
               new DeviceState(1, States.Intel)
			]);
	}
}
