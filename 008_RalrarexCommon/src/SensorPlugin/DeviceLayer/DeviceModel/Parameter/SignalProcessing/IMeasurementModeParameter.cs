using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing;

/// <summary>
/// Device model key and typed access for <see cref="MeasurementModeParameter"/>.
/// </summary>
public interface IMeasurementModeParameter : IStateParameter
{
}
