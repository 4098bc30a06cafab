using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// The settings of a connection as name and value pairs, as the connection pages show them.
    /// </summary>
    public static class DeviceConnectionParametersExtensions
    {
        /// <summary>
        /// Custom parameters give their own pairs; any other parameter set gives its public settings
        /// that are saved with it (those marked <see cref="JsonIgnoreAttribute"/> are left out).
        /// </summary>
        public static IDictionary<string, string> GetParametersAsDictionary(this IDeviceConnectionParameters parameters)
        {
            if (parameters is ICustomDeviceConnectionParameters custom)
            {
                return custom.GetParameters();
            }

            return parameters?.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                       .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<JsonIgnoreAttribute>() == null)
                       .ToDictionary(p => p.Name, p => p.GetValue(parameters)?.ToString() ?? string.Empty)
                   ?? new Dictionary<string, string>();
        }
    }
}
