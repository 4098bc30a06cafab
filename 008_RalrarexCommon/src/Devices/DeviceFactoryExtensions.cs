using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.Devices
{
    public static class DeviceFactoryExtensions
    {
        /// <summary>
        /// Whether the factory can be offered now: a factory that is available only under a
        /// condition (<see cref="IConditionallyAvailable"/>) decides; any other always is.
        /// </summary>
        public static bool IsAvailable(this IDeviceFactory deviceFactory)
        {
            return (deviceFactory as IConditionallyAvailable)?.IsAvailable() ?? true;
        }
    }
}
