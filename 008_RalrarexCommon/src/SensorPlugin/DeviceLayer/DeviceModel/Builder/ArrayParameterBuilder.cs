/*
 * Builds an ArrayParameter<T> for the configured Id and SubIndex, wraps it in an instance of
 * TBuilderOf created by reflection, copies the builder's properties onto it and registers it in
 * the parameter container. Dependent parameters are built first so that AssignPropertiesTo can
 * attach them. Detailed status descriptions are copied only when the result implements
 * IDetailedDeviceStateParameter.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    /// <summary>
    /// Builder for <see cref="ArrayParameter{T}"/>
    /// </summary>
    public class ArrayParameterBuilder<TBuilderOf, T> : DeviceParameterBuilder<TBuilderOf>, IArrayParameterBuilder
        where TBuilderOf : IDeviceParameter
    {
        /// <summary>
        /// Detailed device description for only great or equal to v5R7
        /// </summary>
        public IEnumerable<DetailedDeviceStatusDescription> DetailedDeviceStatusDescriptions { get; set; }

        /// <summary>
        /// Builds <see cref="ArrayParameter{T}"/>
        /// </summary>
        protected override IDeviceParameter BuildBaseParameter()
        {
            // A parameter already in the container is returned as is, so repeated or nested Build
            // calls give one instance per TBuilderOf.
            if (IsBuilt())
            {
                return GetBuiltParameter();
            }

            // This must run before AssignPropertiesTo, which reads the DependentParameters set
            // here.
            BuildDependentParameters();

            // An UpdateIntervalMs of 0 selects the constructor without an interval argument.
            var arrayParameter = UpdateIntervalMs > 0
                 ? new ArrayParameter<T>(Id, SubIndex, UpdateIntervalMs)
                 : new ArrayParameter<T>(Id, SubIndex);
            // TBuilderOf needs a public constructor that takes the array parameter, and a result
            // that is not an IDeviceParameter raises ParameterBuilderException.
            if (!(Activator.CreateInstance(typeof(TBuilderOf), arrayParameter) is IDeviceParameter parameter))
                throw new ParameterBuilderException($"Error while building parameter of type {typeof(TBuilderOf).FullName}");
            AssignPropertiesTo(parameter);

            ParameterContainer.AddParameter<TBuilderOf>(parameter);

            return parameter;
        }

        protected override void AssignPropertiesTo(IDeviceParameter parameter)
        {
            base.AssignPropertiesTo(parameter);
            // Parameters without detailed status support keep only the base properties.
            if (!(parameter is IDetailedDeviceStateParameter cast))
            {
                return;
            }

            cast.CustomStatusDescriptions = DetailedDeviceStatusDescriptions;
        }
    }
}
