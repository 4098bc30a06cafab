/*
 * Describes a long-valued function selection parameter whose current choice is tested through four
 * boolean checks.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios
{
	public interface ISioFunctionSelectionParameter : ILongParameter
	{
		bool IsSsc1Active();
		bool IsSsc2Active();
		bool IsQualityBitActive();
		bool IsAlarmBitActive();
	}
}
