/*
 * Declares the settings shared by every device parameter builder: id, sub-index, update interval
 * and an initializer, plus the capability interfaces the other builders reuse.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Base builder for all device parameters
    /// </summary>
    public interface IDeviceParameterBuilder : IDeviceModelPropertyBuilder<IDeviceParameter>, IHaveTitle, IHaveWriteOptions, ICanAddDependentParameterTypes,
        ICanAddDependentHistogramBinIntervalsTypes, ICanAddDependentParametersAfterBuild, ICanAddDependentHistogramBinIntervalsAfterBuild, IHaveVariableDecoratorFactory
    {
        string Id { get; set; }
        int SubIndex { get; set; }
        /// <summary>
        /// Unsigned, so negative intervals cannot be expressed; the unit is milliseconds per the
        /// name.
        /// </summary>
        ulong UpdateIntervalMs { get; set; }
        /// <summary>
        /// Receives the parameter as IDeviceParameter, so a callback that needs a concrete type
        /// must cast.
        /// </summary>
        Action<IDeviceParameter> Initializer { get; set; }
    }
}
