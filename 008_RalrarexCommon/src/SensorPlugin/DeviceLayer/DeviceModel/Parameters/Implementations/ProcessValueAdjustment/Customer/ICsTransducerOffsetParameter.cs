using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;

/// <summary>
/// Device model key and typed access for <see cref="CsTransducerOffsetParameter"/>.
/// </summary>
public interface ICsTransducerOffsetParameter : IFloatParameter
{
}
