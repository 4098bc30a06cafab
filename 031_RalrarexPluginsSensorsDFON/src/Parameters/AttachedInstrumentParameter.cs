/*
 * Defines a long device parameter for the "Attached_ID" variable at sub-index 0, whose raw values
 * map to a small named state set.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

public interface IAttachedInstrumentParameter : ILongParameter
{
}

public class AttachedInstrumentParameter : LongParameterDecoratorBase, IAttachedInstrumentParameter
{
	public AttachedInstrumentParameter(LongParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		// Only the three listed raw values have states: 0 maps to NotAttachedInstrument, 4000 to
		// AFI and 7960 to PFMx. Any other value matches none of these states.
		return new LongParameterBuilder<AttachedInstrumentParameter>()
			.WithVariableId("Attached_ID")
			.WithSubIndex(0)
			.WithTitle("Attached instrument")
			.WithState(0L, States.NotAttachedInstrument)
			.WithState(4000L, States.AFI)
			.WithState(7960L, States.PFMx);
	}

	/// <summary>
	/// Each member's Description text is the label paired with its raw value; AFI, for example,
	/// carries "AFI4/AFI5".
	/// </summary>
	public enum States
	{
		[Description("No attached instrument")]
		NotAttachedInstrument,
		[Description("AFI4/AFI5")]
		AFI,
		[Description("PFMx")]
		PFMx
	}
}
