using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Factory;

/// <summary>
/// Device model key and typed access for <see cref="FsNominalProcessValueParameter"/>.
/// </summary>
public interface IFsNominalProcessValueParameter : ILongParameter
{
}
