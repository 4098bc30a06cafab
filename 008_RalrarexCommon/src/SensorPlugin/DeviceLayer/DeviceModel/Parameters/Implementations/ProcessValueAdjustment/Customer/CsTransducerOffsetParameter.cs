/*
 * Wraps a float device parameter as the customer transducer offset in mV/V. Its builder reads
 * sub-index 3 of the transducer custom settings variable, with a 1000 ms update interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;

public class CsTransducerOffsetParameter : FloatParameterDecoratorBase, ICsTransducerOffsetParameter
{
	/// <summary>
	/// The wrapped parameter is handed to the decorator base.
	/// </summary>
	public CsTransducerOffsetParameter(FloatParameter parameter)
		: base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new FloatParameterBuilder<CsTransducerOffsetParameter>
		{
			Id = "V_FS_TransducerCustomSettings",
			SubIndex = 3,
			Title = "Offset",
			Unit = Unit.MilliVoltPerVolt,
			UpdateIntervalMs = 1000uL
		};
	}
}
