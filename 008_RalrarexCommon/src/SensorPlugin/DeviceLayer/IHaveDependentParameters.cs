/*
 * Exposes a List of dependent parameters, which callers can change in place.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IHaveDependentParameters : IManagedDeviceItem
    { 
        List<IDeviceParameter> DependentParameters { get; }
    }
}
