using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;

/// <summary>
/// Device model key and typed access for <see cref="ProcessValueSensitivityParameter"/>.
/// </summary>
public interface IProcessValueSensitivityParameter : ILongParameter
{
}
