using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;

/// <summary>
/// Device model key and typed access for <see cref="OutputCurrentMinParameter"/>.
/// </summary>
public interface IOutputCurrentMinParameter : ILongParameter
{
}
