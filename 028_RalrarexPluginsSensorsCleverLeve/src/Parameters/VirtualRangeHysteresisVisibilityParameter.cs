/*
 * Declares a virtual long parameter, identified by its own class name at sub-index 0, whose two
 * states back a "Show advanced settings" choice. The constructor only hands the wrapped parameter
 * to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class VirtualRangeHysteresisVisibilityParameter : LongParameterDecoratorBase, IVirtualParameter
	{
		/// <summary>
		/// Declaration order gives Hide the value 0 and Visible the value 1.
		/// </summary>
		public enum States
		{
			Hide,
			Visible,
		}

		public VirtualRangeHysteresisVisibilityParameter(ILongParameter parameter)
			: base(parameter)
		{
		}

	public static IDeviceParameterBuilder GetBuilder() => new VirtualLongParameterBuilder<VirtualRangeHysteresisVisibilityParameter>()
			.WithVariableId(nameof(VirtualRangeHysteresisVisibilityParameter))
			.WithSubIndex(0)
			.WithTitle("Show advanced settings")
			.WithStates<States>();
	}
