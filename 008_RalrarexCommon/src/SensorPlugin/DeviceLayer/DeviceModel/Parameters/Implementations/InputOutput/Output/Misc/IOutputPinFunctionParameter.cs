/*
 * Adds boolean checks for the switching temperature and switching flow selections to a long-valued
 * pin function parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc
{
	/// <summary>
	/// IOutput2PinFunctionParameter extends this interface, so both checks are also available
	/// there.
	/// </summary>
	public interface IOutputPinFunctionParameter : ILongParameter
	{
		bool IsSwitchingTemperatureActive();
		bool IsSwitchingFlowActive();
	}
}
