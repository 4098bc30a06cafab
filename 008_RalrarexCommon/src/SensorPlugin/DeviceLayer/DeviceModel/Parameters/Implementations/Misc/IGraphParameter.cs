/*
 * Adds read-only low edge, high edge, middle and Y-bottom points of element type T to an array
 * parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Array;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
	public interface IGraphParameter<T> : IArrayParameter<T>
	{
		T LowEdgePoint { get; }
		T HighEdgePoint { get; }
		T MiddlePoint { get; }
		T YBottomValue { get; }
	}
}
