/*
 * Extends the shared pin function checks with analog temperature, analog flow and two remote
 * selections.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2
{
	/// <summary>
	/// The switching temperature and switching flow checks and the long value come from
	/// IOutputPinFunctionParameter, so callers can test all six functions on one object.
	/// </summary>
	public interface IOutput2PinFunctionParameter : IOutputPinFunctionParameter
	{
		bool IsAnalogTemperatureActive();
		bool IsAnalogFlowActive();
		bool IsSwitchingRemoteActive();
		bool IsAnalogRemoteActive();
	}
}
