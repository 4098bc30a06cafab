/*
 * Wraps a long device parameter that selects the process value unit. The builder declares
 * overwriting states that pair raw values with units. ActualUnit turns the current state flag into
 * one of those units.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;

public class CsProcessValueUnitParameter : LongParameterDecoratorBase, ICsProcessValueUnitParameter
{
	public CsProcessValueUnitParameter(LongParameter parameter)
		: base(parameter)
	{
	}

	/// <summary>
	/// If ActualStateFlag is null, or ToUnit returns null, the result is Unit.None rather than
	/// null.
	/// </summary>
	public Unit ActualUnit => ActualStateFlag?.ToUnit() ?? Unit.None;

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<CsProcessValueUnitParameter>().WithVariableId("V_UnitSelection").WithSubIndex(5)
			.WithTitle("Process value unit")
			.WithOverwritingStates(new List<DeviceState>
			{
				new DeviceState(0x440, Unit.Kilogram),
				new DeviceState(1092L, Unit.Ton),
				new DeviceState(1120L, Unit.Newton),
				new DeviceState(0x461, Unit.Meganewton),
				new DeviceState(0x462, Unit.Kilonewton),
				new DeviceState(1423L, Unit.MicrometerPerMeter),
				new DeviceState(1425L, Unit.MilliVoltPerVolt)
			});
	}
}
