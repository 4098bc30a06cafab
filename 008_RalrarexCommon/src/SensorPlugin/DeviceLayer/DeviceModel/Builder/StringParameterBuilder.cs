/*
 * Builds a string parameter on demand from the base builder's settings alone. A StringParameter is
 * created, wrapped in TBuilderOf, configured and registered in ParameterContainer. When IsBuilt
 * reports an earlier build, that instance is returned.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public class StringParameterBuilder<TBuilderOf> :
        DeviceParameterBuilder<TBuilderOf>,
        IStringParameterBuilder
    where TBuilderOf : IDeviceParameter
    {
        protected override IDeviceParameter BuildBaseParameter()
        {
            if (IsBuilt())
                return GetBuiltParameter();

            BuildDependentParameters();

            // A positive UpdateIntervalMs is passed on; zero or less selects the constructor
            // without an interval.
            var baseParameter = UpdateIntervalMs > 0 ? new StringParameter(Id, SubIndex, UpdateIntervalMs) : new StringParameter(Id, SubIndex);
            var deviceParameter = Activator.CreateInstance(typeof (TBuilderOf), baseParameter) as IDeviceParameter
                                    ?? throw new ParameterBuilderException("Error while building the parameter of type "
                                        + typeof (TBuilderOf).FullName + ". The parameter is null");
            // AssignPropertiesTo is not overridden here, so only the base class values are
            // applied.
            AssignPropertiesTo(deviceParameter);
            ParameterContainer.AddParameter<TBuilderOf>(deviceParameter);
            return deviceParameter;
        }
    }
}
