/*
 * Builds a BooleanParameter for Id and SubIndex after first building its dependent parameters. It
 * wraps that parameter in TBuilderOf through the constructor that takes it, registers the result
 * in the parameter container, and then assigns the title, tooltip and dependents.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    /// <summary>
    /// Builder for <see cref="BooleanParameter"/>
    /// </summary>
    public class BoolParameterBuilder<TBuilderOf> : DeviceParameterBuilder<TBuilderOf>
        where TBuilderOf : IDeviceParameter
    {
        /// <summary>
        /// Builds <see cref="BooleanParameter"/>
        /// </summary>
        protected override IDeviceParameter BuildBaseParameter()
        {
            // When this type was already built, the registered instance is returned, which keeps
            // one per TBuilderOf.
            if (IsBuilt())
            {
                return GetBuiltParameter();
            }

            BuildDependentParameters();

            var boolParameter = new BooleanParameter(Id, SubIndex);

            var parameter = Activator.CreateInstance(typeof(TBuilderOf), boolParameter) as IDeviceParameter;

            ParameterContainer.AddParameter<TBuilderOf>(parameter);
            AssignPropertiesTo(parameter);

            return parameter;
        }
    }
}
