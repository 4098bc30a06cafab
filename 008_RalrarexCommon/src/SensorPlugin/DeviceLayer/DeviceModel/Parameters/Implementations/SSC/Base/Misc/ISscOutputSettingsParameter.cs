using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

/// <summary>
/// Output settings (logic) of a switching signal channel.
/// </summary>
public interface ISscOutputSettingsParameter : ILongParameter
{
}
