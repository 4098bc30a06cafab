using System;
using System.Collections.Generic;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Base of all parameter builders. A derived builder creates the base parameter (for example a
    /// LongParameter bound to Id and SubIndex); this base wraps it into the decorator TBuilderOf,
    /// which takes the base parameter in its constructor, and copies the common settings onto it.
    /// Dependents are recorded by type and resolved from the containers after all are built.
    /// </summary>
    public abstract class DeviceParameterBuilder<TBuilderOf> : IDeviceParameterBuilder, ICanInitVariableDecoratorFactoriesAfterBuild
        where TBuilderOf : IDeviceParameter
    {
        #region Members

        private readonly List<Func<IParameterContainer, IDeviceParameter>> _dependentParameterGetters =
            new List<Func<IParameterContainer, IDeviceParameter>>();

        private readonly List<Func<IHistogramBinIntervalsContainer, IHistogramBinIntervals>> _dependentBinIntervalsGetters =
            new List<Func<IHistogramBinIntervalsContainer, IHistogramBinIntervals>>();

        /// <summary>
        /// The decorator built by the last Build call; null before.
        /// </summary>
        protected IDeviceParameter _builtParameter;

        #endregion

        #region Properties

        public string Id { get; set; }

        public int SubIndex { get; set; }

        /// <summary>
        /// Zero means no cyclic update.
        /// </summary>
        public ulong UpdateIntervalMs { get; set; }

        public Action<IDeviceParameter> Initializer { get; set; }

        public string Title { get; set; }

        public string TitleToolTip { get; set; }

        public bool WriteUnchangedValues { get; set; }

        public IVariableDecoratorFactory VariableDecoratorFactory { get; set; }

        #endregion

        #region Methods

        public IDeviceParameter Build(IComponentContext componentContext)
        {
            var baseParameter = CreateBaseParameter()
                                ?? throw new InvalidOperationException($"No base parameter was created for {typeof(TBuilderOf).FullName}");

            // A builder of a base type itself takes the base parameter as it is; any other type is
            // a decorator whose constructor takes the base parameter.
            _builtParameter = baseParameter is TBuilderOf
                ? baseParameter
                : (IDeviceParameter) Activator.CreateInstance(typeof(TBuilderOf), baseParameter);

            AssignPropertiesToBuiltParameter();
            Initializer?.Invoke(_builtParameter);
            return _builtParameter;
        }

        public bool IsBuilderOf<T>() where T : IDeviceParameter
        {
            return typeof(T) == typeof(TBuilderOf);
        }

        public void AddDependentParameterType<TDependentType>() where TDependentType : IDeviceParameter
        {
            _dependentParameterGetters.Add(parameterContainer => parameterContainer.GetParameter<TDependentType>());
        }

        public void AddDependentParameterInstance(IDeviceParameter parameterInstance)
        {
            if (parameterInstance == null)
            {
                throw new ArgumentNullException(nameof(parameterInstance));
            }

            _dependentParameterGetters.Add(_ => parameterInstance);
        }

        public void AddDependentBinIntervalsType<TDependentBinIntervalsType>() where TDependentBinIntervalsType : IHistogramBinIntervals
        {
            _dependentBinIntervalsGetters.Add(container => container.GetHistogramBinIntervals<TDependentBinIntervalsType>());
        }

        /// <summary>
        /// Must run after the build, once the container holds every parameter; dependents are added
        /// in the order they were recorded.
        /// </summary>
        public void AddDependentParametersAfterBuild(IParameterContainer parameterContainer)
        {
            foreach (var getDependentParameter in _dependentParameterGetters)
            {
                _builtParameter.AddDependentParameter(getDependentParameter(parameterContainer)
                                                      ?? throw new InvalidOperationException($"A dependent parameter of {typeof(TBuilderOf).Name} is not in the device model"));
            }
        }

        /// <summary>
        /// A variable decorator that converts by other parameters (a unit chosen on the device)
        /// gets the device model's parameters before the device is assigned.
        /// </summary>
        public void InitVariableDecoratorFactoriesAfterBuild(IParameterContainer deviceModelBase)
        {
            VariableDecoratorFactory?.InjectParameters(deviceModelBase.GetAllParameters());
        }

        public void AddDependentHistogramBinIntervalsAfterBuild(IHistogramBinIntervalsContainer histogramBinIntervalContainer)
        {
            foreach (var getBinIntervals in _dependentBinIntervalsGetters)
            {
                _builtParameter.AddDependentHistogramBinIntervals(getBinIntervals(histogramBinIntervalContainer));
            }
        }

        /// <summary>
        /// Creates the undecorated parameter, bound to Id and SubIndex.
        /// </summary>
        protected abstract IDeviceParameter CreateBaseParameter();

        /// <summary>
        /// Copies the settings of this builder onto _builtParameter; derived builders add their
        /// own after calling this.
        /// </summary>
        protected virtual void AssignPropertiesToBuiltParameter()
        {
            _builtParameter.Title = Title;
            _builtParameter.TitleToolTip = TitleToolTip;
            _builtParameter.WriteUnchangedValues = WriteUnchangedValues;
            if (VariableDecoratorFactory != null)
            {
                _builtParameter.VariableDecoratorFactory = VariableDecoratorFactory;
            }
        }

        #endregion
    }
}
