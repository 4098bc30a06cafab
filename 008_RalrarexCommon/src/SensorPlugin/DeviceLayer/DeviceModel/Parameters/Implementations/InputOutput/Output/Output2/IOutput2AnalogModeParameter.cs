/*
 * Reports through two boolean checks whether a long-valued analog mode parameter selects current
 * or voltage.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2
{
	public interface IOutput2AnalogModeParameter : ILongParameter
	{
		bool IsCurrentActive();
		bool IsVoltageActive();
	}
}
