/*
 * Parameter builder that also carries a list of DeviceState entries for the parameter it builds.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public interface IStateParameterBuilder : IDeviceParameterBuilder, IHaveTitle
    {
        List<DeviceState> States { get; set; }
}
}
