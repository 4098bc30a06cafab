/*
 * Holds the settings that the numeric builders share and applies them in two phases. During the
 * build, AssignPropertiesToBuiltParameter copies factor, unit, number format, offset, limiter and
 * an optional NaN function onto the built parameter, and throws if it is not an INumericParameter.
 * The Set...ProvidingParameterType methods only store a lookup by type.
 * SetPropertyProvidingParametersAfterBuild must be called later with the container; it resolves
 * each stored lookup and assigns the result to the built parameter. Subclasses supply the base
 * parameter and the default number format.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Shared part of the long and float parameter builders: unit, factor, offset, number format
    /// and limiter are copied onto the built parameter; parameters that provide them at runtime
    /// are recorded by type and looked up in the container once every parameter is built.
    /// </summary>
    public abstract class NumericParameterBuilder<TBuilderOf> : DeviceParameterBuilder<TBuilderOf>, INumericParameterBuilder,
        ICanSetScaledValueNaNIfOutOfRangeFunc, ICanSetPropertyProvidingParametersAfterBuild, ICanSetUnitProvidingParameterType,
        ICanSetFactorProvidingParameterType, ICanSetLimiterProvidingParameterType, ICanSetOffsetProvidingParameterType,
        ICanSetNumberFormatProvidingParameterType
        where TBuilderOf : IDeviceParameter
    {
        #region Members

        /// <summary>
        /// Null means no explicit format was set.
        /// </summary>
        private NumberFormat? _numberFormat;

        /// <summary>
        /// Each lookup stays null until its setter runs, and a null lookup leaves that provider
        /// unassigned. Calling a setter again replaces the type recorded earlier.
        /// </summary>
        private Func<IParameterContainer, IDeviceParameter> _getUnitProvidingParameter;
        private Func<IParameterContainer, IDeviceParameter> _getFactorProvidingParameter;
        private Func<IParameterContainer, IDeviceParameter> _getLimiterProvidingParameter;
        private Func<IParameterContainer, IDeviceParameter> _getOffsetProvidingParameter;
        private Func<IParameterContainer, IDeviceParameter> _getNumberFormatProvidingParameter;

        #endregion

        #region Events

        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        public event EventHandler<FactorChangedEventArgs> FactorChanged;

        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

        public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged;

        public event EventHandler<LimiterChangedEventArgs> LimiterChanged;

        #endregion

        #region Properties

        /// <summary>
        /// With nothing set, the built parameter gets Unit.None, factor 1.0, offset 0 and a
        /// NumericLimiter that this builder created.
        /// </summary>
        public Unit Unit { get; set; } = Unit.None;

        public double Factor { get; set; } = 1.0;

        public double Offset { get; set; }

        /// <summary>
        /// The default is computed on every read and not stored, so it follows later changes to
        /// Factor until a format is set explicitly.
        /// </summary>
        public NumberFormat NumberFormat
        {
            get => _numberFormat ?? GetDefaultNumberFormat();
            set => _numberFormat = value;
        }

        public INumericLimiter Limiter { get; set; } = new NumericLimiter();

        /// <summary>
        /// Left null, the built parameter keeps its own out-of-range behaviour.
        /// </summary>
        public Func<double, double> SetScaledValueNaNIfOutOfRangeFunc { get; set; }

        #endregion

        #region Methods

        public void SetUnitProvidingParameterType<TUnitParameterType>() where TUnitParameterType : IUnitProvidingParameter
        {
            // The container is not queried here. The lambda only records the type and runs in
            // SetPropertyProvidingParametersAfterBuild, so the providing parameter need not exist
            // yet.
            _getUnitProvidingParameter = container => container.GetParameter<TUnitParameterType>();
        }

        public void SetFactorProvidingParameterType<TScaleFactorParameterType>() where TScaleFactorParameterType : IFactorProvidingParameter
        {
            _getFactorProvidingParameter = container => container.GetParameter<TScaleFactorParameterType>();
        }

        public void SetLimiterProvidingParameterType<TRangeParameterType>() where TRangeParameterType : ILimiterProvidingParameter
        {
            _getLimiterProvidingParameter = container => container.GetParameter<TRangeParameterType>();
        }

        public void SetOffsetProvidingParameterType<TOffsetParameterType>() where TOffsetParameterType : IOffsetProvidingParameter
        {
            _getOffsetProvidingParameter = container => container.GetParameter<TOffsetParameterType>();
        }

        public void SetNumberFormatProvidingParameterType<TNumberFormatParameterType>() where TNumberFormatParameterType : INumberFormatProvidingParameter
        {
            _getNumberFormatProvidingParameter = container => container.GetParameter<TNumberFormatParameterType>();
        }

        /// <summary>
        /// Must run after the build, once the container holds the providing parameters.
        /// </summary>
        public void SetPropertyProvidingParametersAfterBuild(IParameterContainer parameterContainer)
        {
            // Each provider is assigned only when a lookup was registered and the built parameter
            // implements the matching interface; any other case is skipped silently. If
            // _builtParameter is still null, every type test fails and nothing is assigned.
            if (_getUnitProvidingParameter != null && _builtParameter is IHaveUnitProvidingParameter withUnitProvider)
            {
                withUnitProvider.UnitProvidingParameter = (IUnitProvidingParameter) _getUnitProvidingParameter(parameterContainer);
            }

            if (_getFactorProvidingParameter != null && _builtParameter is IHaveFactorProvidingParameter withFactorProvider)
            {
                withFactorProvider.FactorProvidingParameter = (IFactorProvidingParameter) _getFactorProvidingParameter(parameterContainer);
            }

            if (_getLimiterProvidingParameter != null && _builtParameter is IHaveRangeProvidingParameter withLimiterProvider)
            {
                withLimiterProvider.LimiterProvidingParameter = (ILimiterProvidingParameter) _getLimiterProvidingParameter(parameterContainer);
            }

            if (_getOffsetProvidingParameter != null && _builtParameter is IHaveOffsetProvidingParameter withOffsetProvider)
            {
                withOffsetProvider.OffsetProvidingParameter = (IOffsetProvidingParameter) _getOffsetProvidingParameter(parameterContainer);
            }

            if (_getNumberFormatProvidingParameter != null && _builtParameter is IHaveNumberFormatProvidingParameter withNumberFormatProvider)
            {
                withNumberFormatProvider.NumberFormatProvidingParameter = (INumberFormatProvidingParameter) _getNumberFormatProvidingParameter(parameterContainer);
            }
        }

        /// <summary>
        /// Format used when none was set explicitly.
        /// </summary>
        protected abstract NumberFormat GetDefaultNumberFormat();

        protected override void AssignPropertiesToBuiltParameter()
        {
            // The base copy runs first, so the general properties are in place before the numeric
            // ones.
            base.AssignPropertiesToBuiltParameter();
            // A TBuilderOf whose built parameter is not numeric fails at build time, and the
            // message names that type.
            if (!(_builtParameter is INumericParameter numericParameter))
            {
                throw new InvalidOperationException($"{typeof(TBuilderOf).Name} is not a numeric parameter");
            }

            numericParameter.Factor = Factor;
            numericParameter.Unit = Unit;
            // Reading the property resolves an unset format through GetDefaultNumberFormat at this
            // point. A long builder whose factor has no default format therefore throws here,
            // during the build.
            numericParameter.NumberFormat = NumberFormat;
            numericParameter.Offset = Offset;
            numericParameter.Limiter = Limiter;
            // The function is passed on only when one was set and the built parameter also
            // implements ICanSetScaledValueNaNIfOutOfRangeFunc.
            if (SetScaledValueNaNIfOutOfRangeFunc != null && _builtParameter is ICanSetScaledValueNaNIfOutOfRangeFunc withNaNFunc)
            {
                withNaNFunc.SetScaledValueNaNIfOutOfRangeFunc = SetScaledValueNaNIfOutOfRangeFunc;
            }
        }

        #endregion
    }
}
