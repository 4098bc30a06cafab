/*
 * A single read-only flag, IsPersistent, which every device parameter also exposes.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IPersistent
    {
        bool IsPersistent { get; }
    }
}
