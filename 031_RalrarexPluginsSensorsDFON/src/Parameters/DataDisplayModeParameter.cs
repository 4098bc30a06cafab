/*
 * Declares a long device parameter whose value is one of two named states, plus the builder that
 * creates it. The class adds no logic of its own and only wraps a LongParameter through the
 * decorator base. The builder sets the variable id, sub-index, title and allowed states.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

public interface IDataDisplayModeParameter : ILongParameter
{
}

public class DataDisplayModeParameter : LongParameterDecoratorBase, IDataDisplayModeParameter
{
	/// <summary>
	/// The state numbers are the stored long values: 0 for transmitter value and 1 for display
	/// conversion.
	/// </summary>
	public enum States
	{
		[Description("Transmitter value")] TransmitterValue = 0,

		[Description("Display conversion")] DisplayConversion = 1
	}

	public DataDisplayModeParameter(LongParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// The nested calls run from the inside out: variable "InstReadoutMode", then sub-index 0,
		// then the title, then the states.
		return ParameterWithStatesBuilderExtensions
		       .WithStates<States>(ParameterBuilderExtensions
		                           .WithTitle(ParameterBuilderExtensions
		                                      .WithSubIndex(ParameterBuilderExtensions
		                                                    .WithVariableId(new LongParameterBuilder<DataDisplayModeParameter>(),
		                                                                    "InstReadoutMode"),
		                                                    0),
		                                      "Data display mode"));
	}
}
