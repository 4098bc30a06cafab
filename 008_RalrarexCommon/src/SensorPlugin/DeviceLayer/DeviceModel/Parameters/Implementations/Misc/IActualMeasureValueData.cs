using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
	/// <summary>
	/// The measured value a sensor shows live; its updates can be suspended, e.g. during a
	/// factory reset.
	/// </summary>
	public interface IActualMeasureValueData : ILongParameter, ICanSuspendUpdate
	{
	}
}
