/*
 * Lets implementing types expose a graph parameter whose element type is T.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

public interface IHaveGraphParameter<T>
{
    IGraphParameter<T> GraphParameter { get; }
}
