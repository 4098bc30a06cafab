using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    /// <summary>
    /// Device parameter builder, base class for all parameter builder
    /// </summary>
    /// <typeparam name="TBuilderOf">Parameter will be built by this builder</typeparam>
    public abstract class DeviceParameterBuilder<TBuilderOf> : IDeviceParameterBuilder
        where TBuilderOf : IDeviceParameter
    {
        private readonly List<IDeviceParameterBuilder> _dependentBuilders = new List<IDeviceParameterBuilder>();

        /// <summary>
        /// ID of the variable
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Sub index of the variable
        /// </summary>
        public int SubIndex { get; set; }

        /// <summary>
        /// Container of all device parameter
        /// </summary>
        public IParameterContainer ParameterContainer { get; set; }

        /// <summary>
        /// Dependent <see cref="IDeviceParameter"/>. Like MinDistanceParameter depends on Distance for correctly interpretation.
        /// </summary>
        public virtual IEnumerable<IDeviceParameter> DependentParameters { get; set; } = new List<IDeviceParameter>();

        /// <summary>
        /// Interval to update the parameter via connectivity thread
        /// </summary>
        public ulong UpdateIntervalMs { get; set; }

        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Title tooltip
        /// </summary>
        public string TitleToolTip { get; set; }

        /// <summary>
        /// Container of builder which can/should exist at this point
        /// </summary>
        public IParameterBuilderContainer ParameterBuilderContainer { get; set; }

        /// <summary>
        /// Public build method for the parameter
        /// </summary>
        public virtual IDeviceParameter Build(IParameterBuilderContainer parameterBuilderContainer,
            IParameterContainer parameterContainer)
        {
            // Both containers are stored so that dependent builders and IsBuilt use the same
            // instances.
            ParameterBuilderContainer = parameterBuilderContainer ?? throw new ArgumentNullException(nameof(parameterBuilderContainer));
            ParameterContainer = parameterContainer ?? throw new ArgumentNullException(nameof(parameterContainer));
            return BuildBaseParameter();
        }

        /// <summary>
        /// Returns true if the parameter is built or false if not
        /// </summary>
        public bool IsBuilt()
        {
            // Returns false until Build has set a ParameterContainer.
            return ParameterContainer?.IsParameterBuilt<TBuilderOf>() ?? false;
        }

        /// <summary>
        /// Returns the built parameter
        /// </summary>
        public IDeviceParameter GetBuiltParameter()
        {
            // Valid only once IsBuilt is true.
            return ParameterContainer.GetParameter<TBuilderOf>();
        }

        /// <summary>
        /// Checks if builder built the defined device parameter
        /// </summary>
        /// <typeparam name="T">Checks against defined device parameter</typeparam>
        public bool IsBuilderOf<T>()
        {
            return typeof(T) == typeof(TBuilderOf);
        }

        /// <summary>
        /// Adds <see cref="IDeviceParameter"/> dependency which will be build by this builder.
        /// </summary>
        /// <typeparam name="TDependentType">Type of dependent parameter</typeparam>
        public void AddDependentParameter<TDependentType>()
            where TDependentType : IDeviceParameter
        {
            // Needs the ParameterBuilderContainer to be set; registering through the container
            // also puts the dependency into its build list.
            var parameterBuilder = ParameterBuilderContainer.GetParameterBuilder<TDependentType>()
                                   ?? throw new ParameterBuilderException("ParameterBuilderContainer is null");
            AddDependentBuilder(parameterBuilder);
        }

        /// <summary>
        /// Adds dependent parameter to device parameter.
        /// </summary>
        public void BuildDependentParameters()
        {
            var dependentParameter = _dependentBuilders.Select(builder =>
            {
                // The dependency is built on demand if needed, otherwise its existing instance is
                // reused. Cyclic dependencies between builders would recurse without end.
                return !builder.IsBuilt()
                    ? builder.Build(ParameterBuilderContainer, ParameterContainer)
                    : builder.GetBuiltParameter();
            }).ToList();

            // This replaces any earlier list instead of adding to it.
            DependentParameters = dependentParameter;
        }

        #region DeviceParameterBuilder protected members

        /// <summary>
        /// Abstract method to build the parameter.
        /// </summary>
        protected abstract IDeviceParameter BuildBaseParameter();

        /// <summary>
        /// Assign all IDeviceParameter properties to parameter which get built and are dependent from this builder.
        /// </summary>
        /// <param name="parameter">Built parameter which we will assign the dependent parameters.</param>
        protected virtual void AssignPropertiesTo(IDeviceParameter parameter)
        {
            parameter.Title = Title;
            parameter.TitleToolTip = TitleToolTip;
            // Dependencies are attached in the order they were added through
            // AddDependentParameter.
            foreach (var dependentProperty in DependentParameters)
            {
                parameter.AddDependentParameter(dependentProperty);
            }
        }

        #endregion

        /// <summary>
        /// Helper method to add the builder to list of builders. Builders added here will be build on build, if build is executed successfully.
        /// </summary>
        /// <param name="builder">Builder to add to list of builders.</param>
        private void AddDependentBuilder(IDeviceParameterBuilder builder)
        {
            _dependentBuilders.Add(builder);
        }
    }
}
