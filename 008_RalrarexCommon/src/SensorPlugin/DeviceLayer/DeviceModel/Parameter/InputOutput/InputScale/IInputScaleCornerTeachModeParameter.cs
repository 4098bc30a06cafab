using System;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale;

/// <summary>
/// Device model key and typed access for <see cref="InputScaleCornerTeachModeParameter"/>.
/// </summary>
public interface IInputScaleCornerTeachModeParameter : Parameters.BaseTypes.Long.ILongParameter
{
}
