using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

/// <summary>
/// Device model key and typed access for <see cref="SonicConeParameter"/>.
/// </summary>
public interface ISonicConeParameter : Parameters.BaseTypes.Long.ILongParameter
{
}
