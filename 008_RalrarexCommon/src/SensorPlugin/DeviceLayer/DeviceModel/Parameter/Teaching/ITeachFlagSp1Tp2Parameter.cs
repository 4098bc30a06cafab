using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Device model key and typed access for <see cref="TeachFlagSp1Tp2Parameter"/>.
/// </summary>
public interface ITeachFlagSp1Tp2Parameter : ITeachFlagParameter
{
}
