using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders
{
    /// <summary>
    /// Fluent helpers for the signal builders of this namespace. A numeric setting on a builder
    /// that is not an <see cref="INumericSignalBuilder"/> throws ArgumentException, so a wrong
    /// chain fails while it is being built.
    /// </summary>
    public static class SignalBuilderExtensions
    {
        public static IDeviceSignalBuilder WithTitle(this IDeviceSignalBuilder builder, string title)
        {
            builder.Title = title;
            return builder;
        }

        public static IDeviceSignalBuilder WithToolTip(this IDeviceSignalBuilder builder, string toolTip)
        {
            builder.TitleToolTip = toolTip;
            return builder;
        }

        public static IDeviceSignalBuilder WithId(this IDeviceSignalBuilder builder, string id)
        {
            builder.Id = id;
            return builder;
        }

        public static IDeviceSignalBuilder WithFactor(this IDeviceSignalBuilder builder, double factor)
        {
            Numeric(builder).Factor = factor;
            return builder;
        }

        public static IDeviceSignalBuilder WithUnit(this IDeviceSignalBuilder builder, Unit unit)
        {
            Numeric(builder).Unit = unit;
            return builder;
        }

        public static IDeviceSignalBuilder WithNumberFormat(this IDeviceSignalBuilder builder, NumberFormat numberFormat)
        {
            Numeric(builder).NumberFormat = numberFormat;
            return builder;
        }

        public static IDeviceSignalBuilder WithUnitProvidingParameter<T>(this IDeviceSignalBuilder builder) where T : IUnitProvidingParameter
        {
            Numeric(builder).SetUnitProvidingParameterType<T>();
            return builder;
        }

        public static IDeviceSignalBuilder WithFactorProvidingParameter<T>(this IDeviceSignalBuilder builder) where T : IFactorProvidingParameter
        {
            Numeric(builder).SetFactorProvidingParameterType<T>();
            return builder;
        }

        public static IDeviceSignalBuilder WithNumberFormatProvidingParameter<T>(this IDeviceSignalBuilder builder) where T : INumberFormatProvidingParameter
        {
            Numeric(builder).SetNumberFormatProvidingParameterType<T>();
            return builder;
        }

        /// <summary>
        /// A scaled value the function maps to NaN (an out-of-range or inactive reading) is shown
        /// as no value.
        /// </summary>
        public static IDeviceSignalBuilder WithNaNThresholdForScaledValue(this IDeviceSignalBuilder builder, Func<double, double> setScaledValueNaNIfOutOfRangeFunc)
        {
            Numeric(builder).SetScaledValueNaNIfOutOfRangeFunc = setScaledValueNaNIfOutOfRangeFunc;
            return builder;
        }

        public static IDeviceSignalBuilder WithParameterBasedConverter(this IDeviceSignalBuilder builder, IParameterBasedValueConverter<double> converter)
        {
            Numeric(builder).SetParameterBasedNumericValueConverter(converter);
            return builder;
        }

        /// <summary>
        /// Makes the signal read from one of several sources, chosen by the state of
        /// sourceSelectionParameter; a PDO state signal's builder also takes the descriptions it
        /// writes to. (The writable half of a numeric PDO signal keeps the one variable its builder
        /// names, "SET_" and its id, which every write description names too.)
        /// </summary>
        public static IDeviceSignalBuilder WithMultipleSources(this IDeviceSignalBuilder builder,
            IParameterWithDeviceStates sourceSelectionParameter, IEnumerable<IDeviceSignalDescription> signalDescriptions,
            IEnumerable<IDeviceSignalDescription> writeSignalDescriptions = null)
        {
            builder.SignalDescriptor = new DeviceSignalDescriptor(sourceSelectionParameter, signalDescriptions);
            if (builder is IPdoSignalBuilder pdoSignalBuilder && writeSignalDescriptions != null)
            {
                pdoSignalBuilder.WriteSignalDescriptor = new DeviceSignalDescriptor(sourceSelectionParameter, writeSignalDescriptions);
            }

            return builder;
        }

        /// <summary>
        /// The same, for descriptions listed by the state they require (each is a full description
        /// of a source).
        /// </summary>
        public static IDeviceSignalBuilder WithMultipleSources(this IDeviceSignalBuilder builder,
            IParameterWithDeviceStates sourceSelectionParameter,
            IEnumerable<SignalDescription.IDeviceSignalDescription> signalDescriptions,
            IEnumerable<SignalDescription.IDeviceSignalDescription> writeSignalDescriptions = null)
        {
            return builder.WithMultipleSources(sourceSelectionParameter, signalDescriptions.Cast<IDeviceSignalDescription>());
        }

        private static INumericSignalBuilder Numeric(IDeviceSignalBuilder builder)
        {
            return builder as INumericSignalBuilder
                   ?? throw new ArgumentException($"This builder does not implement {nameof(INumericSignalBuilder)}");
        }
    }
}
