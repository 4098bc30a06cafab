using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="UpperWarningThresholdX1Parameter"/>.
/// </summary>
public interface IUpperWarningThresholdX1Parameter : ILongParameter
{
}
