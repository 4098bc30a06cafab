/*
 * Type-keyed access to parameters. GetParameter returns one, HasParameter tests for presence, and
 * GetAllParameters yields them all. AttachParameter returns a builder, not the parameter.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface IParameterContainer
{
    T GetParameter<T>() where T : IDeviceParameter;
    IDeviceParameterBuilder AttachParameter<T>() where T : IDeviceParameter;
    bool HasParameter<T>() where T : IDeviceParameter;
    IEnumerable<IDeviceParameter> GetAllParameters();
}
