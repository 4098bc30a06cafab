/*
 * Type-keyed store of device parameters. Get, built and attached queries take the parameter type
 * as T, and AddParameter accepts an instance under T. AttachParameter returns a builder, and
 * GetAllParameters lists every parameter whatever its type.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel
{
    public interface IParameterContainer
    {
        T GetParameter<T>() where T : IDeviceParameter;

        IEnumerable<IDeviceParameter> GetAllParameters();

        bool IsParameterBuilt<T>() where T : IDeviceParameter;

        bool IsParameterAttached<T>() where T : IDeviceParameter;

        void AddParameter<T>(IDeviceParameter parameter) where T : IDeviceParameter;

        Builder.IDeviceParameterBuilder AttachParameter<T>() where T : IDeviceParameter;
    }
}
