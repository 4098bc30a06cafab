using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
	/// <summary>
	/// The three-point graph of a signed record (the plugins give its variable, V_3PointGraph): low
	/// edge at sub-index 1, high edge at 2, middle point at 3 (as LowEdgeParameter, HighEdgeParameter
	/// and MiddlePointParameter read them), each scaled by the factor. The record gives no bottom
	/// value, so a chart keeps its own.
	/// </summary>
	public class GraphParameterLong : ArrayParameterDecoratorBase<long?>, IGraphParameter<long?>
	{
		public GraphParameterLong(ArrayParameter<long?> parameter)
			: base(parameter)
		{
		}

		public long? LowEdgePoint => GetPoint(0);

		public long? HighEdgePoint => GetPoint(1);

		public long? MiddlePoint => GetPoint(2);

		public long? YBottomValue => null;

		public static IDeviceParameterBuilder GetBuilder()
		{
			return new ArrayParameterBuilder<GraphParameterLong, long?>();
		}

		private long? GetPoint(int position)
		{
			var values = Value;
			return values == null || values.Length <= position || values[position] == null
				? null
				: (long)Math.Round(values[position].Value * Factor);
		}
	}
}
