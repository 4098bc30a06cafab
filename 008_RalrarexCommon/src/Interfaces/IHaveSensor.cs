/*
 * Exposes the sensor associated with an object, read-only.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.Interfaces
{
    public interface IHaveSensor
    {
        ISensor Sensor { get; }
    }
}
