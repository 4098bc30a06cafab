/*
 * Adds the numeric members (scaled value, unit, factor, offset, number format, limiter, their
 * providing parameters and the matching change events) to the calculated-parameter decorator by
 * forwarding each one to the wrapped calculated numeric parameter. The decorator keeps no state of
 * its own: every read, write and event subscription lands on Parameter, so the decorator and the
 * wrapped parameter always show the same values. Typed decorators built on it add only their typed
 * Value.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes
{
    /// <summary>
    /// Forwards the numeric members of a calculated numeric parameter.
    /// </summary>
    public abstract class CalculatedNumericParameterDecoratorBase<TParameter> : CalculatedParameterDecoratorBase<TParameter>, INumericParameter
        where TParameter : CalculatedNumericParameterBase
    {
        #region Ctor

        /// <summary>
        /// The base constructor rejects a null parameter with ArgumentNullException, so every
        /// member below can use Parameter directly.
        /// </summary>
        protected CalculatedNumericParameterDecoratorBase(TParameter parameter)
            : base(parameter)
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// Handlers are stored on the wrapped parameter, not on the decorator, so one can be
        /// removed through either object and stays attached for as long as the wrapped parameter
        /// keeps it; handlers see whatever sender the wrapped parameter raises the event with.
        /// </summary>
        public event EventHandler<UnitChangedEventArgs> UnitChanged
        {
            add => Parameter.UnitChanged += value;
            remove => Parameter.UnitChanged -= value;
        }

        public event EventHandler<FactorChangedEventArgs> FactorChanged
        {
            add => Parameter.FactorChanged += value;
            remove => Parameter.FactorChanged -= value;
        }

        public event EventHandler<OffsetChangedEventArgs> OffsetChanged
        {
            add => Parameter.OffsetChanged += value;
            remove => Parameter.OffsetChanged -= value;
        }

        public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged
        {
            add => Parameter.NumberFormatChanged += value;
            remove => Parameter.NumberFormatChanged -= value;
        }

        public event EventHandler<LimiterChangedEventArgs> LimiterChanged
        {
            add => Parameter.LimiterChanged += value;
            remove => Parameter.LimiterChanged -= value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads and writes go straight to the wrapped parameter, so whatever it does with a
        /// written value happens unchanged; the decorator adds no check or conversion.
        /// </summary>
        public double ScaledValue
        {
            get => Parameter.ScaledValue;
            set => Parameter.ScaledValue = value;
        }

        public Unit Unit
        {
            get => Parameter.Unit;
            set => Parameter.Unit = value;
        }

        public double Factor
        {
            get => Parameter.Factor;
            set => Parameter.Factor = value;
        }

        public double Offset
        {
            get => Parameter.Offset;
            set => Parameter.Offset = value;
        }

        public NumberFormat NumberFormat
        {
            get => Parameter.NumberFormat;
            set => Parameter.NumberFormat = value;
        }

        public INumericLimiter Limiter
        {
            get => Parameter.Limiter;
            set => Parameter.Limiter = value;
        }

        /// <summary>
        /// Each providing-parameter setter replaces the reference held by the wrapped parameter,
        /// and the decorator keeps no copy, so reading back returns whatever the wrapped parameter
        /// now holds.
        /// </summary>
        public IUnitProvidingParameter UnitProvidingParameter
        {
            get => Parameter.UnitProvidingParameter;
            set => Parameter.UnitProvidingParameter = value;
        }

        public IFactorProvidingParameter FactorProvidingParameter
        {
            get => Parameter.FactorProvidingParameter;
            set => Parameter.FactorProvidingParameter = value;
        }

        public ILimiterProvidingParameter LimiterProvidingParameter
        {
            get => Parameter.LimiterProvidingParameter;
            set => Parameter.LimiterProvidingParameter = value;
        }

        public IOffsetProvidingParameter OffsetProvidingParameter
        {
            get => Parameter.OffsetProvidingParameter;
            set => Parameter.OffsetProvidingParameter = value;
        }

        public INumberFormatProvidingParameter NumberFormatProvidingParameter
        {
            get => Parameter.NumberFormatProvidingParameter;
            set => Parameter.NumberFormatProvidingParameter = value;
        }

        #endregion
    }
}
