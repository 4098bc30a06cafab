/*
 * Wraps a numeric signal as the pressure measurement value. All runtime behaviour comes from
 * NumericSignalDecoratorBase; the class adds only its builder. The builder sets id and title to
 * "Pressure" and a fixed number format. It takes the unit from PressureUnitParameter, so the
 * displayed unit follows the selected pressure unit. The scaling factor is not set here;
 * PbsnDeviceModel attaches it when it registers the signal.
 */
using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Signals;

/// <summary>
/// The interface list declares every capability the decorated signal offers to consumers, including
/// unit, factor and number-format providing parameters.
/// </summary>
public class PressureMeasurementValueSignal : NumericSignalDecoratorBase, IMeasurementValueSignal, INumericSignal, IDevicePdiSignal, IDeviceSignal, IDeviceAssignable, IManagedDeviceItem, ISignal, IHaveMetaData, IHaveIsActiveState, IHaveTitle, IDisposable, IHaveUnit, IHaveNumberFormat, IHaveFactor, IHaveOffset, IHaveRangeLimit, IHaveUnitProvidingParameter, IHaveFactorProvidingParameter, IHaveNumberFormatProvidingParameter, IHaveParameterBasedNumericConverter
{
	public PressureMeasurementValueSignal(NumericSignal numericSignal)
		: base(numericSignal)
	{
	}

	public static IDeviceSignalBuilder GetBuilder()
	{
		// The builder is cast to IDeviceSignalBuilder before the id and title calls, so the chain
		// runs on the general builder interface.
		return ((IDeviceSignalBuilder)new NumericSignalBuilder<PressureMeasurementValueSignal>()).WithId("Pressure").WithTitle("Pressure")
			.WithNumberFormat((NumberFormat)6).WithUnitProvidingParameter<PressureUnitParameter>();
	}
}
