/*
 * Contract for an item that draws on device parameters; the enumeration has no setter, so
 * parameters are added only through AddSourceParameter.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveSourceParameters
    {
        IEnumerable<IDeviceParameter> SourceParameters { get; }
        void AddSourceParameter(IDeviceParameter parameter);
    }
}
