/*
 * Extends the common device parameter builder for array parameters. Every other listed base is
 * already inherited through IDeviceParameterBuilder, so IHaveFactor and CustomStatusDescriptions
 * are its only additions.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Builder for array parameters of type <see cref="IDeviceParameter"/>
    /// </summary>
    public interface IArrayParameterBuilder : IDeviceParameterBuilder, IDeviceModelPropertyBuilder<IDeviceParameter>, IHaveTitle, IHaveWriteOptions, ICanAddDependentParameterTypes,
        ICanAddDependentHistogramBinIntervalsTypes, ICanAddDependentParametersAfterBuild, ICanAddDependentHistogramBinIntervalsAfterBuild, IHaveVariableDecoratorFactory,
        IHaveFactor
    {
        /// <summary>
        /// Uses the same description type that IDetailedDeviceStateParameter returns for its active
        /// warnings and errors.
        /// </summary>
        IEnumerable<DetailedDeviceStatusDescription> CustomStatusDescriptions { get; set; }
    }
}
