using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching;

/// <summary>
/// Device model key and typed access for <see cref="TeachFlagSp1Parameter"/>.
/// </summary>
public interface ITeachFlagSp1Parameter : IBooleanParameter
{
}
