/*
 * Describes a long-valued parameter that selects a digital output source, with one boolean check
 * for each selectable source.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2
{
	public interface IDigitalOutputSourceParameter : ILongParameter
	{
		bool IsSsc1Active();
		bool IsSsc2Active();
		bool IsSsc3Active();
		bool IsSsc4Active();
		bool IsAlarmActive();
		bool IsQualityActive();
		bool IsNoneActive();
	}
}
