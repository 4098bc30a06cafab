using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters
{
    /// <summary>
    /// Selections among a calculated parameter's sources.
    /// </summary>
    public static class DeviceParameterCollectionExtensions
    {
        /// <summary>
        /// The parameters that are of one of the given types, in their order.
        /// </summary>
        public static IEnumerable<IDeviceParameter> OnlyTypes(this IEnumerable<IDeviceParameter> parameters, params Type[] types)
        {
            return parameters.Where(parameter => types.Any(type => type.IsInstanceOfType(parameter)));
        }
    }
}
