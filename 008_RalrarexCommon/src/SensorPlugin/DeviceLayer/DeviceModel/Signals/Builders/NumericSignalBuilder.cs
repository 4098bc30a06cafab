/*
 * Turns a set of fluent settings into one numeric signal in two phases. Build creates the
 * NumericSignal from either a descriptor or title, id and interval, wraps it unless it already is
 * TBuilderOf, and applies the fixed settings and any providing-parameter instances given directly.
 * It keeps the result in _builtSignal. SetPropertyProvidingParametersAfterBuild later completes
 * that signal by resolving the parameter types registered through the Set...Type methods and by
 * feeding the converter every parameter of the container. Build must therefore come before that
 * step, and each new Build replaces the signal the step will update.
 */
using System;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders
{
    /// <summary>
    /// Builds a numeric signal, wraps it in <typeparamref name="TBuilderOf"/> and copies unit,
    /// format, factor, offset and range onto it; parameters that provide these at runtime are
    /// recorded by type and looked up in the container once every parameter is built.
    /// </summary>
    public class NumericSignalBuilder<TBuilderOf> : INumericSignalBuilder
        where TBuilderOf : IDeviceSignal
    {
        #region Members

        /// <summary>
        /// The last signal Build returned, and the only one the after-build step touches.
        /// </summary>
        private INumericSignal _builtSignal;
        /// <summary>
        /// These three stay null unless the matching Set...ProvidingParameterType method is called;
        /// each defers a typed lookup until a container exists, and a repeated call keeps only the
        /// latest type.
        /// </summary>
        private Func<IParameterContainer, IUnitProvidingParameter> _getUnitProvidingParameter;
        private Func<IParameterContainer, IFactorProvidingParameter> _getFactorProvidingParameter;
        private Func<IParameterContainer, INumberFormatProvidingParameter> _getNumberFormatProvidingParameter;
        /// <summary>
        /// Given to the signal in Build and filled with parameters after it, so both steps act on
        /// the same converter object.
        /// </summary>
        private IParameterBasedValueConverter<double> _converter;

        #endregion

        #region Events

        public event EventHandler<UnitChangedEventArgs> UnitChanged;
        public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged;
        public event EventHandler<FactorChangedEventArgs> FactorChanged;
        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Title, Id and IntervalMs reach the signal only when SignalDescriptor is null;
        /// TitleToolTip is set in both cases.
        /// </summary>
        public string Title { get; set; }
        public string TitleToolTip { get; set; }
        public string Id { get; set; }
        public double IntervalMs { get; set; } = 100;
        public DeviceSignalDescriptor SignalDescriptor { get; set; }
        public Func<double, double> SetScaledValueNaNIfOutOfRangeFunc { get; set; }
        public Unit Unit { get; set; } = Unit.None;
        public NumberFormat NumberFormat { get; set; } = NumberFormat.FixedDecimal;
        /// <summary>
        /// Factor defaults to 1, and Offset, MinValue and MaxValue default to 0; Build copies all
        /// four without condition.
        /// </summary>
        public double Factor { get; set; } = 1;
        public double Offset { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public IUnitProvidingParameter UnitProvidingParameter { get; set; }
        public INumberFormatProvidingParameter NumberFormatProvidingParameter { get; set; }
        public IFactorProvidingParameter FactorProvidingParameter { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// An exact type match: NumericSignalBuilder&lt;DeviceTemperatureSignal&gt; answers true
        /// for DeviceTemperatureSignal but false for NumericSignalDecoratorBase or INumericSignal.
        /// </summary>
        public bool IsBuilderOf<T>() where T : IDeviceSignal
        {
            return typeof(T) == typeof(TBuilderOf);
        }

        public IDeviceSignal Build(IComponentContext componentContext)
        {
            // The NaN function may be null; it goes unchanged to either constructor.
            var numericSignal = SignalDescriptor != null
                ? new NumericSignal(SignalDescriptor, SetScaledValueNaNIfOutOfRangeFunc)
                : new NumericSignal(Title, Id, IntervalMs, SetScaledValueNaNIfOutOfRangeFunc);
            numericSignal.TitleToolTip = TitleToolTip;

            // When TBuilderOf is NumericSignal or a type it already is, no wrapper is made.
            // Otherwise TBuilderOf needs a public constructor taking one NumericSignal, or
            // Activator throws, and the instance must implement INumericSignal, or the cast
            // throws.
            _builtSignal = numericSignal is TBuilderOf ? numericSignal : (INumericSignal) Activator.CreateInstance(typeof(TBuilderOf), numericSignal);
            _builtSignal.Factor = Factor;
            _builtSignal.Offset = Offset;
            _builtSignal.Unit = Unit;
            _builtSignal.NumberFormat = NumberFormat;
            _builtSignal.MinValue = MinValue;
            _builtSignal.MaxValue = MaxValue;
            _builtSignal.ParameterBasedValueConverter = _converter;
            // A directly given instance overwrites the signal's providing parameter only when it
            // is set; a type registered for the same property is resolved after the build and
            // replaces it.
            if (UnitProvidingParameter != null) _builtSignal.UnitProvidingParameter = UnitProvidingParameter;
            if (NumberFormatProvidingParameter != null) _builtSignal.NumberFormatProvidingParameter = NumberFormatProvidingParameter;
            if (FactorProvidingParameter != null) _builtSignal.FactorProvidingParameter = FactorProvidingParameter;
            return _builtSignal;
        }

        public void SetUnitProvidingParameterType<TUnitParameterType>() where TUnitParameterType : IUnitProvidingParameter
        {
            _getUnitProvidingParameter = container => container.GetParameter<TUnitParameterType>();
        }

        public void SetFactorProvidingParameterType<TScaleFactorParameterType>() where TScaleFactorParameterType : IFactorProvidingParameter
        {
            _getFactorProvidingParameter = container => container.GetParameter<TScaleFactorParameterType>();
        }

        public void SetNumberFormatProvidingParameterType<TNumberFormatParameterType>() where TNumberFormatParameterType : INumberFormatProvidingParameter
        {
            _getNumberFormatProvidingParameter = container => container.GetParameter<TNumberFormatParameterType>();
        }

        public void SetParameterBasedNumericValueConverter(IParameterBasedValueConverter<double> converter)
        {
            _converter = converter;
        }

        /// <summary>
        /// Must run after the build, once the container holds the providing parameters.
        /// </summary>
        public void SetPropertyProvidingParametersAfterBuild(IParameterContainer parameterContainer)
        {
            // Skipped when no converter was given; otherwise the converter receives every
            // parameter of the container, not just the providing ones.
            _converter?.InjectParameters(parameterContainer.GetAllParameters());
            if (_getUnitProvidingParameter != null)
                _builtSignal.UnitProvidingParameter = _getUnitProvidingParameter(parameterContainer);
            if (_getFactorProvidingParameter != null)
                _builtSignal.FactorProvidingParameter = _getFactorProvidingParameter(parameterContainer);
            if (_getNumberFormatProvidingParameter != null)
                _builtSignal.NumberFormatProvidingParameter = _getNumberFormatProvidingParameter(parameterContainer);
        }

        #endregion
    }
}
