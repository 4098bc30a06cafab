/*
 * Pairs a long-valued scale exponent parameter with a float ActualFactor that implementations
 * supply.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc
{
	public interface IMdcScaleExponentParameter: ILongParameter
	{
		float ActualFactor { get; }
	}
}
