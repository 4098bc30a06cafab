using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;

/// <summary>
/// The number of decimals of the device's pressure values; as a factor provider it scales the
/// pressure parameters' whole-number device values by a tenth per decimal.
/// </summary>
public class NumberOfDecimalsParameter : LongParameterDecoratorBase, IFactorProvidingParameter
{
	public NumberOfDecimalsParameter(LongParameter parameter)
		: base(parameter)
	{
		ValueChanged += NumberOfDecimalsParameter_ValueChanged;
	}

	public override void Dispose()
	{
		ValueChanged -= NumberOfDecimalsParameter_ValueChanged;
		base.Dispose();
	}

	private void NumberOfDecimalsParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
	{
		Factor = System.Math.Pow(10, -Value);
	}

	public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<NumberOfDecimalsParameter>()
		.WithVariableId("Number of decimals")
		.WithTitle("Number of decimals");
}
