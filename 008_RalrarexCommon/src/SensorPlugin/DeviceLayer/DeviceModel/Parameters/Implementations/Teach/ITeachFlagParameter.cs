using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// A flag of the device's teach status that is set once its point has been taught.
/// </summary>
public interface ITeachFlagParameter : IBooleanParameter
{
}
