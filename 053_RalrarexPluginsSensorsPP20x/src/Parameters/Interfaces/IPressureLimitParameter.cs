using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

/// <summary>
///     Represents a parameter for the pressure limit.
/// </summary>
public interface IPressureLimitParameter : IHaveDisplayMappingFunction, IHaveSensorLimitsThatDifferFromUi
{
    /// <summary>
    /// When set, the limiter direction is inverted.
    /// </summary>
    bool InvertLimiter { get; set; }
}
