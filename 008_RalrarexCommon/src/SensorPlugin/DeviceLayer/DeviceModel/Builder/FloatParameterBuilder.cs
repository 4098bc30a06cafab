/*
 * Configures a float device parameter and builds it on demand. Callers set factor, unit, number
 * format, offset and limiter, and may name the types of helper parameters that supply unit,
 * factor, limiter or offset at runtime. The Set*ProvidingParameter methods only look up and store
 * the builder for such a helper. BuildBaseParameter builds those helpers, or reuses them if
 * already built, before it creates the float parameter. It then wraps a new FloatParameter in an
 * instance of TBuilderOf, copies the configured values onto it through AssignPropertiesTo, and
 * registers it in ParameterContainer.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    /// <summary>
    /// TBuilderOf must have a public constructor that takes the FloatParameter, because
    /// Activator.CreateInstance creates it that way; without such a constructor the build fails
    /// with MissingMethodException.
    /// </summary>
    public class FloatParameterBuilder<TBuilderOf> :
        DeviceParameterBuilder<TBuilderOf>,
        IFloatParameterBuilder
    where TBuilderOf : IDeviceParameter
    {
        /// <summary>
        /// Helper builders recorded by the Set*ProvidingParameter methods; a null field means no
        /// helper of that kind was chosen, and the matching Build*ProvidingParameter step does
        /// nothing.
        /// </summary>
        private IDeviceParameterBuilder _builderOfOffsetProvidingParameter;
        private IDeviceParameterBuilder _builderOfLimiterProvidingParameter;
        private IDeviceParameterBuilder _builderOfScaleFactorProvidingParameter;
        private IDeviceParameterBuilder _builderOfUnitProvidingParameter;
        /// <summary>
        /// Default 1.0; AssignPropertiesTo copies this double by value at build time, so changing
        /// it after a build does not alter the built parameter.
        /// </summary>
        public double Factor { get; set; } = 1.0;

        public Unit Unit { get; set; } = Unit.None;

        public NumberFormat NumberFormat { get; set; } = NumberFormat.FixedDecimal;

        public double Offset { get; set; } = 0.0;

        /// <summary>
        /// Each builder starts with its own NumericLimiter instance, which AssignPropertiesTo hands
        /// to the built parameter.
        /// </summary>
        public INumericLimiter Limiter { get; set; } = new NumericLimiter();

        /// <summary>
        /// This parameter can be used for the values of the other properties of this
        /// PropertiesProvider at runtime instead of their State property.
        /// </summary>
        public IUnitProvidingParameter UnitProvidingParameter { get; set; }

        /// <summary>
        /// This parameter can be used for the values of the other properties of this
        /// PropertiesProvider at runtime instead of their State property.
        /// </summary>
        public IFactorProvidingParameter FactorProvidingParameter { get; set; }

        /// <summary>
        /// This parameter can be used for the values of the other properties of this
        /// PropertiesProvider at runtime instead of their State property.
        /// </summary>
        public ILimiterProvidingParameter LimiterProvidingParameter { get; set; }

        /// <summary>
        /// This parameter can be used for the values of the other properties of this
        /// PropertiesProvider at runtime instead of their State property.
        /// </summary>
        public IOffsetProvidingParameter OffsetProvidingParameter { get; set; }

        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        public event EventHandler<FactorChangedEventArgs> FactorChanged;

        public event EventHandler<LimiterChangedEventArgs> LimiterChanged;

        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

        /// <summary>
        /// Looks up the builder registered for TUnitParameterType and keeps it until build time;
        /// when the container returns none, ParameterBuilderException is thrown here rather than
        /// later in BuildBaseParameter. A second call replaces the earlier choice.
        /// </summary>
        public void SetUnitProvidingParameter<TUnitParameterType>() where TUnitParameterType : IUnitProvidingParameter
        {
            _builderOfUnitProvidingParameter = ParameterBuilderContainer.GetParameterBuilder<TUnitParameterType>()
                                            ?? throw new ParameterBuilderException("ParameterBuilderContainer is null");
        }

        /// <summary>
        /// Same lookup as for the unit helper, here for the factor-providing parameter, which
        /// BuildScaleFactorProvidingParameter builds later.
        /// </summary>
        public void SetFactorProvidingParameter<TScaleFactorParameterType>() where TScaleFactorParameterType : IFactorProvidingParameter
        {
            _builderOfScaleFactorProvidingParameter = ParameterBuilderContainer.GetParameterBuilder<TScaleFactorParameterType>()
                                            ?? throw new ParameterBuilderException("ParameterBuilderContainer is null");
        }

        /// <summary>
        /// Same lookup for the limiter-providing parameter, which BuildLimiterProvidingParameter
        /// builds later.
        /// </summary>
        public void SetLimiterProvidingParameter<TLimiterProvidingParameter>() where TLimiterProvidingParameter : ILimiterProvidingParameter
        {
            _builderOfLimiterProvidingParameter = ParameterBuilderContainer.GetParameterBuilder<TLimiterProvidingParameter>()
                                            ?? throw new ParameterBuilderException("ParameterBuilderContainer is null");
        }

        /// <summary>
        /// Same lookup for the offset-providing parameter, which BuildOffsetProvidingParameter
        /// builds later.
        /// </summary>
        public void SetOffsetProvidingParameter<TOffsetParameterType>() where TOffsetParameterType : IOffsetProvidingParameter
        {
            _builderOfOffsetProvidingParameter = ParameterBuilderContainer.GetParameterBuilder<TOffsetParameterType>()
                                            ?? throw new ParameterBuilderException("ParameterBuilderContainer is null");
        }

        protected override IDeviceParameter BuildBaseParameter()
        {
            // When IsBuilt reports an earlier build, that instance is returned, so no second
            // parameter is created or registered.
            if (IsBuilt())
                return GetBuiltParameter();

            BuildDependentParameters();
            // The helpers are built before the float parameter because AssignPropertiesTo copies
            // the *ProvidingParameter properties these steps fill in; in the other order the new
            // parameter would get the old values.
            BuildUnitProvidingParameter();
            BuildScaleFactorProvidingParameter();
            BuildLimiterProvidingParameter();
            BuildOffsetProvidingParameter();
            
            // A positive UpdateIntervalMs goes to the FloatParameter constructor; zero or a
            // negative value selects the constructor without an interval.
            var baseParameter = UpdateIntervalMs > 0 ? new FloatParameter(Id, SubIndex, UpdateIntervalMs) : new FloatParameter(Id, SubIndex);
            // The as-cast gives null when the created object is not an IDeviceParameter; that case
            // becomes a ParameterBuilderException naming TBuilderOf.
            var deviceParameter = Activator.CreateInstance(typeof (TBuilderOf), baseParameter) as IDeviceParameter
                                    ?? throw new ParameterBuilderException("Error while building the parameter of type "
                                        + typeof (TBuilderOf).FullName + ". The parameter is null");
            // Properties are assigned before registration, so ParameterContainer receives the
            // parameter already configured.
            AssignPropertiesTo(deviceParameter);
            ParameterContainer.AddParameter<TBuilderOf>(deviceParameter);
            return deviceParameter;
        }

        protected override void AssignPropertiesTo(IDeviceParameter parameter)
        {
            // The base values are assigned before the type check, so a parameter that is not an
            // IFloatParameter receives them and then causes ArgumentException.
            base.AssignPropertiesTo(parameter);
            var floatParameter = parameter as IFloatParameter;
            if (!(parameter is IFloatParameter))
                throw new ArgumentException(nameof(parameter));

            floatParameter.Factor = Factor;
            floatParameter.Unit = Unit;
            floatParameter.NumberFormat = NumberFormat;
            floatParameter.Offset = Offset;
            floatParameter.Limiter = Limiter;
            // These hold what the Build*ProvidingParameter steps produced, or the value a caller
            // set directly on the property when no helper builder was chosen.
            floatParameter.UnitProvidingParameter = UnitProvidingParameter;
            floatParameter.FactorProvidingParameter = FactorProvidingParameter;
            floatParameter.LimiterProvidingParameter = LimiterProvidingParameter;
            floatParameter.OffsetProvidingParameter = OffsetProvidingParameter;
        }

        private void BuildUnitProvidingParameter()
        {
            // Without a chosen helper builder, UnitProvidingParameter keeps whatever the caller
            // assigned, possibly null.
            if (_builderOfUnitProvidingParameter == null)
                return;
            // A helper that is already built, for example one shared with another parameter, is
            // reused so it is created and registered once; otherwise it is built into the same
            // containers as this parameter.
            var builtParameter = _builderOfUnitProvidingParameter.IsBuilt()
                ? _builderOfUnitProvidingParameter.GetBuiltParameter()
                : _builderOfUnitProvidingParameter.Build(ParameterBuilderContainer, ParameterContainer);
            // The built helper overwrites any UnitProvidingParameter set directly; a result that
            // is not an IUnitProvidingParameter throws InvalidCastException.
            if (builtParameter is IUnitProvidingParameter unitProvidingParameter)
            {
                UnitProvidingParameter = unitProvidingParameter;
                return;
            }
            throw new InvalidCastException("deviceParameter");
        }

        private void BuildScaleFactorProvidingParameter()
        {
            // Same steps as BuildUnitProvidingParameter for the factor helper: skip when none was
            // chosen, reuse it if built, and require an IFactorProvidingParameter.
            if (_builderOfScaleFactorProvidingParameter == null)
                return;
            var builtParameter = _builderOfScaleFactorProvidingParameter.IsBuilt()
                ? _builderOfScaleFactorProvidingParameter.GetBuiltParameter()
                : _builderOfScaleFactorProvidingParameter.Build(ParameterBuilderContainer, ParameterContainer);
            if (builtParameter is IFactorProvidingParameter scaleFactorProvidingParameter)
            {
                FactorProvidingParameter = scaleFactorProvidingParameter;
                return;
            }
            throw new InvalidCastException("deviceParameter");
        }

        private void BuildLimiterProvidingParameter()
        {
            // Same steps for the limiter helper; the result must be an ILimiterProvidingParameter.
            if (_builderOfLimiterProvidingParameter == null)
                return;
            var builtParameter = _builderOfLimiterProvidingParameter.IsBuilt()
                ? _builderOfLimiterProvidingParameter.GetBuiltParameter()
                : _builderOfLimiterProvidingParameter.Build(ParameterBuilderContainer, ParameterContainer);
            if (builtParameter is ILimiterProvidingParameter rangeProvidingParameter)
            {
                LimiterProvidingParameter = rangeProvidingParameter;
                return;
            }
            throw new InvalidCastException("deviceParameter");
        }

        private void BuildOffsetProvidingParameter()
        {
            // Same steps for the offset helper; the result must be an IOffsetProvidingParameter.
            if (_builderOfOffsetProvidingParameter == null)
                return;
            var builtParameter = _builderOfOffsetProvidingParameter.IsBuilt()
                ? _builderOfOffsetProvidingParameter.GetBuiltParameter()
                : _builderOfOffsetProvidingParameter.Build(ParameterBuilderContainer, ParameterContainer);
            if (builtParameter is IOffsetProvidingParameter offsetProvidingParameter)
            {
                OffsetProvidingParameter = offsetProvidingParameter;
                return;
            }
            throw new InvalidCastException("deviceParameter");
        }
    }
}
