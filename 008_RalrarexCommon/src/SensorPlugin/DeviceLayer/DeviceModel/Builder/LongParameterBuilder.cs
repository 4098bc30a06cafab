/*
 * Configures a long device parameter and builds it on demand, in the same way as the float
 * builder, with two additions. When no NumberFormat is set, the format is derived from Factor. A
 * list of DeviceState entries is added to the built parameter, sorted first when any entry carries
 * a SortingIndex. Helper builders chosen through the Set*ProvidingParameter methods are built or
 * reused before the LongParameter is created. The result is wrapped in TBuilderOf, configured by
 * AssignPropertiesTo and registered in ParameterContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public class LongParameterBuilder<TBuilderOf> :
        DeviceParameterBuilder<TBuilderOf>,
        ILongParameterBuilder
    where TBuilderOf : IDeviceParameter
    {
        /// <summary>
        /// Besides being copied to the parameter, Factor decides the derived NumberFormat while no
        /// format was set explicitly.
        /// </summary>
        public double Factor { get; set; } = 1.0;

        public Unit Unit { get; set; } = Unit.None;

        /// <summary>
        /// Stays null until NumberFormat is assigned; while it is null, the getter derives the
        /// format from the current Factor, so changing Factor changes the reported format.
        /// </summary>
        private NumberFormat? _numberFormat;

        public NumberFormat NumberFormat
        {
            // With no explicit format, a Factor of 1.0 or 10 reads as Integer; a smaller Factor
            // goes through GetNumberFormat and may throw there.
            get => _numberFormat ?? GetNumberFormat(Factor);
            set => _numberFormat = value;
        }

        public double Offset { get; set; } = 0.0;

        public INumericLimiter Limiter { get; set; } = new NumericLimiter();

        /// <summary>
        /// AssignPropertiesTo adds these states to the built parameter, after sorting them when any
        /// has a SortingIndex.
        /// </summary>
        public List<DeviceState> States { get; set; } = new List<DeviceState>();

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

        public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged;

        /// <summary>
        /// Helper builders set by the Set*ProvidingParameter methods; a null field means the
        /// matching build step is skipped.
        /// </summary>
        private IDeviceParameterBuilder _builderOfOffsetProvidingParameter;
        private IDeviceParameterBuilder _builderOfLimiterProvidingParameter;
        private IDeviceParameterBuilder _builderOfScaleFactorProvidingParameter;
        private IDeviceParameterBuilder _builderOfUnitProvidingParameter;

        /// <summary>
        /// Looks up the builder registered for TUnitParameterType and stores it for
        /// BuildBaseParameter; throws ParameterBuilderException when the container has none. A
        /// later call replaces the earlier choice.
        /// </summary>
        public void SetUnitProvidingParameter<TUnitParameterType>() where TUnitParameterType : IUnitProvidingParameter
        {
            _builderOfUnitProvidingParameter = ParameterBuilderContainer.GetParameterBuilder<TUnitParameterType>()
                                            ?? throw new ParameterBuilderException("ParameterBuilderContainer is null");
        }

        /// <summary>
        /// Same lookup for the factor-providing parameter.
        /// </summary>
        public void SetFactorProvidingParameter<TScaleFactorParameterType>() where TScaleFactorParameterType : IFactorProvidingParameter
        {
            _builderOfScaleFactorProvidingParameter = ParameterBuilderContainer.GetParameterBuilder<TScaleFactorParameterType>()
                                            ?? throw new ParameterBuilderException("ParameterBuilderContainer is null");
        }

        /// <summary>
        /// Same lookup for the limiter-providing parameter, which BuildRangeProvidingParameter
        /// builds later.
        /// </summary>
        public void SetLimiterProvidingParameter<TLimiterProvidingParameter>() where TLimiterProvidingParameter : ILimiterProvidingParameter
        {
            _builderOfLimiterProvidingParameter = ParameterBuilderContainer.GetParameterBuilder<TLimiterProvidingParameter>()
                                            ?? throw new ParameterBuilderException("ParameterBuilderContainer is null");
        }

        /// <summary>
        /// Same lookup for the offset-providing parameter.
        /// </summary>
        public void SetOffsetProvidingParameter<TOffsetParameterType>() where TOffsetParameterType : IOffsetProvidingParameter
        {
            _builderOfOffsetProvidingParameter = ParameterBuilderContainer.GetParameterBuilder<TOffsetParameterType>()
                                            ?? throw new ParameterBuilderException("ParameterBuilderContainer is null");
        }

        protected override IDeviceParameter BuildBaseParameter()
        {
            // When IsBuilt reports an earlier build, that instance is returned, so states and
            // helpers are not applied a second time.
            if (IsBuilt())
                return GetBuiltParameter();

            BuildDependentParameters();
            // The helpers must exist before AssignPropertiesTo runs, because it copies the
            // *ProvidingParameter properties these steps set.
            BuildUnitProvidingParameter();
            BuildScaleFactorProvidingParameter();
            BuildRangeProvidingParameter();
            BuildOffsetProvidingParameter();
            
            // A positive UpdateIntervalMs is passed to the LongParameter; zero or less selects the
            // constructor without an interval.
            var baseParameter = UpdateIntervalMs > 0 ? new LongParameter(Id, SubIndex, UpdateIntervalMs) : new LongParameter(Id, SubIndex);
            // TBuilderOf needs a public constructor taking the LongParameter; a created object
            // that is not an IDeviceParameter becomes a ParameterBuilderException naming the type.
            var deviceParameter = Activator.CreateInstance(typeof (TBuilderOf), baseParameter) as IDeviceParameter
                                    ?? throw new ParameterBuilderException("Error while building the parameter of type "
                                        + typeof (TBuilderOf).FullName + ". The parameter is null");
            AssignPropertiesTo(deviceParameter);
            ParameterContainer.AddParameter<TBuilderOf>(deviceParameter);
            return deviceParameter;
        }

        protected override void AssignPropertiesTo(IDeviceParameter parameter)
        {
            base.AssignPropertiesTo(parameter);
            // The base values are assigned first, so a parameter that is not an ILongParameter
            // receives those and then causes ArgumentException.
            if (!(parameter is ILongParameter longParameter))
                throw new ArgumentException(nameof(parameter));

            longParameter.Factor = Factor;
            longParameter.Unit = Unit;
            // Reading the property here derives the format from Factor when none was set, so an
            // unsupported Factor throws ArgumentOutOfRangeException at this point of the build.
            longParameter.NumberFormat = NumberFormat;
            longParameter.Offset = Offset;
            longParameter.Limiter = Limiter;
            longParameter.UnitProvidingParameter = UnitProvidingParameter;
            longParameter.FactorProvidingParameter = FactorProvidingParameter;
            longParameter.LimiterProvidingParameter = LimiterProvidingParameter;
            longParameter.OffsetProvidingParameter = OffsetProvidingParameter;
            // Sorting happens only when at least one state has a SortingIndex; otherwise the list
            // order is kept as given.
            if (States.Any(state => state.SortingIndex != null))
            {
                // States without an index sort as ushort.MaxValue, and OrderBy is stable, so
                // indices [null, 2, 1] give the order 1, 2, null. The builder's list is replaced
                // by the sorted copy.
                States = States.OrderBy(state => state.SortingIndex ?? ushort.MaxValue).ToList();
            }
            // States are added one by one in the final list order.
            States.ForEach(state => longParameter.AddState(state));
        }

        private void BuildUnitProvidingParameter()
        {
            // With no unit helper chosen, UnitProvidingParameter keeps the caller's value,
            // possibly null.
            if (_builderOfUnitProvidingParameter == null)
                return;
            // A helper that is already built is reused so it is created once; otherwise it is
            // built into this builder's containers.
            var builtParameter = _builderOfUnitProvidingParameter.IsBuilt()
                ? _builderOfUnitProvidingParameter.GetBuiltParameter()
                : _builderOfUnitProvidingParameter.Build(ParameterBuilderContainer, ParameterContainer);
            // The built helper overwrites any value set directly; a result of the wrong type
            // throws InvalidCastException.
            if (builtParameter is IUnitProvidingParameter unitProvidingParameter)
            {
                UnitProvidingParameter = unitProvidingParameter;
                return;
            }
            throw new InvalidCastException("deviceParameter");
        }

        private void BuildScaleFactorProvidingParameter()
        {
            if (_builderOfScaleFactorProvidingParameter == null)
                return;
            // Same steps for the factor helper; the result must be an IFactorProvidingParameter.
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

        /// <summary>
        /// Factors of 1.0 or more give Integer. A smaller factor uses the negated
        /// GetOrderOfMagnitude result as a count of decimal places, which must be 1 to 6. For
        /// example, a magnitude of -3 gives 3 and ThreeDecimal, while a count of 0 or 7 throws
        /// ArgumentOutOfRangeException with that count in the message.
        /// </summary>
        private static NumberFormat GetNumberFormat(double factor)
        {
            if (factor >= 1.0)
                return NumberFormat.Integer;

            var numDecPlaces = -factor.GetOrderOfMagnitude();

            switch (numDecPlaces)
            {
                case 1:
                    return NumberFormat.OneDecimal;
                case 2:
                    return NumberFormat.TwoDecimal;
                case 3:
                    return NumberFormat.ThreeDecimal;
                case 4:
                    return NumberFormat.FourDecimal;
                case 5:
                    return NumberFormat.FiveDecimal;
                case 6:
                    return NumberFormat.SixDecimal;
                default:
                    throw new ArgumentOutOfRangeException(nameof(factor), $"No number format with {numDecPlaces} decimal places");
            }
        }

        /// <summary>
        /// Same steps for the limiter helper; it fills LimiterProvidingParameter and requires an
        /// ILimiterProvidingParameter.
        /// </summary>
        private void BuildRangeProvidingParameter()
        {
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
