using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Device model key and typed access for <see cref="TeachChannelSelectionParameter"/>.
/// </summary>
public interface ITeachChannelSelectionParameter : IStateParameter
{
}
