using System;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;

/// <summary>
/// Device model key and typed access for <see cref="BeamRangeDistanceParameter"/>.
/// </summary>
public interface IBeamRangeDistanceParameter : ILongParameter
{
}
