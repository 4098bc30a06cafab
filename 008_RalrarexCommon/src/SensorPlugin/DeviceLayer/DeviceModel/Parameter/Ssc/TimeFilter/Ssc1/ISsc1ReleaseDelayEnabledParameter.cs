using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ReleaseDelay;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;

/// <summary>
/// Device model key and typed access for <see cref="Ssc1ReleaseDelayEnabledParameter"/>.
/// </summary>
public interface ISsc1ReleaseDelayEnabledParameter : ISscReleaseDelayEnabledParameter
{
}
