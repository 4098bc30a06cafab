/*
 * Gives parameter builders a fluent chain in which every helper changes the builder and returns
 * that same builder. Plain settings such as id, title, initializer and dependents exist on every
 * IDeviceParameterBuilder. Optional features go through GetCapability, which casts the builder to
 * the feature's interface. Most settings simply replace the earlier value, so with repeated calls
 * the last one wins. WithTitlePrefix and the limit helpers build on what earlier calls set, so
 * their order in the chain matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions
{
    /// <summary>
    /// Fluent helpers for parameter builders. Helpers for optional features test the builder for a
    /// capability interface and throw ArgumentException when it is absent, so a wrong chain fails
    /// while the device model is being built.
    /// </summary>
    public static class ParameterBuilderExtensions
    {
        #region Identification

        /// <summary>
        /// Each of these setters first passes through GetBuilder, so a null builder throws
        /// ArgumentNullException instead of NullReferenceException.
        /// </summary>
        public static IDeviceParameterBuilder WithVariableId(this IDeviceParameterBuilder builder, string id)
        {
            GetBuilder(builder).Id = id;
            return builder;
        }

        /// <summary>
        /// Called without an argument, it sets the sub-index to 0.
        /// </summary>
        public static IDeviceParameterBuilder WithSubIndex(this IDeviceParameterBuilder builder, int index = 0)
        {
            GetBuilder(builder).SubIndex = index;
            return builder;
        }

        public static IDeviceParameterBuilder WithUpdateIntervalMs(this IDeviceParameterBuilder builder, ulong updateIntervalMs)
        {
            GetBuilder(builder).UpdateIntervalMs = updateIntervalMs;
            return builder;
        }

        public static IDeviceParameterBuilder WithTitle(this IDeviceParameterBuilder builder, string title)
        {
            GetBuilder(builder).Title = title;
            return builder;
        }

        /// <summary>
        /// Puts the prefix and a blank before the title set so far.
        /// </summary>
        public static IDeviceParameterBuilder WithTitlePrefix(this IDeviceParameterBuilder builder, string prefix)
        {
            // Title "Flow" with prefix "Inlet" gives "Inlet Flow". A null or empty title gives
            // "Inlet" alone. A WithTitle called later replaces the whole prefixed text, so the
            // prefix must come after the title.
            GetBuilder(builder).Title = string.IsNullOrEmpty(builder.Title) ? prefix : $"{prefix} {builder.Title}";
            return builder;
        }

        public static IDeviceParameterBuilder WithToolTip(this IDeviceParameterBuilder builder, string toolTip)
        {
            GetBuilder(builder).TitleToolTip = toolTip;
            return builder;
        }

        /// <summary>
        /// The action runs on the built parameter before it is handed out.
        /// </summary>
        public static IDeviceParameterBuilder WithInitializer(this IDeviceParameterBuilder builder, Action<IDeviceParameter> initializer)
        {
            // Replaces any initializer set before; only one is kept.
            GetBuilder(builder).Initializer = initializer;
            return builder;
        }

        public static IDeviceParameterBuilder WithVariableDecorator(this IDeviceParameterBuilder builder, IVariableDecoratorFactory variableDecoratorFactory)
        {
            // A null factory is stored as given.
            GetBuilder(builder).VariableDecoratorFactory = variableDecoratorFactory;
            return builder;
        }

        #endregion

        #region Dependencies

        public static IDeviceParameterBuilder WithDependentParameter<TDependentParameterType>(this IDeviceParameterBuilder builder)
            where TDependentParameterType : IDeviceParameter
        {
            // Every builder accepts dependents; the lookup by type is resolved only after the
            // build.
            GetBuilder(builder).AddDependentParameterType<TDependentParameterType>();
            return builder;
        }

        /// <summary>
        /// Source parameters feed calculated parameters; they are taken from the container after
        /// the build, in the order given here.
        /// </summary>
        public static IDeviceParameterBuilder WithSourceParameter<TSourceParameterType>(this IDeviceParameterBuilder builder)
            where TSourceParameterType : IDeviceParameter
        {
            // Builders without ICanAddSourceParameterTypes, such as non-calculated ones, throw
            // ArgumentException here.
            GetCapability<ICanAddSourceParameterTypes>(builder).AddSourceParameterType<TSourceParameterType>();
            return builder;
        }

        #endregion

        #region Numeric properties

        public static IDeviceParameterBuilder WithUnit(this IDeviceParameterBuilder builder, Unit unit)
        {
            // The unit requires IHaveUnit, and a unit set here is a separate setting from a
            // unit-providing parameter.
            GetCapability<IHaveUnit>(builder).Unit = unit;
            return builder;
        }

        /// <summary>
        /// A raw value counted in a power of ten of the shown one: its factor is that power's
        /// inverse (E4 gives 0.0001).
        /// </summary>
        public static IDeviceParameterBuilder WithUnit(this IDeviceParameterBuilder builder, UnitPows power)
        {
            // The enum's number is negated and used as the power of ten: a value whose number is 2
            // gives 0.01, and one whose number is -2 gives 100. It goes through WithFactor, so it
            // needs IHaveFactor and replaces any factor set before.
            return builder.WithFactor(Math.Pow(10, -(int)power));
        }

        /// <summary>
        /// A factor set here and a factor-providing parameter are separate settings; this helper
        /// sets only the direct value.
        /// </summary>
        public static IDeviceParameterBuilder WithFactor(this IDeviceParameterBuilder builder, double factor)
        {
            // A later call overwrites this factor, including one set through WithUnit(UnitPows).
            GetCapability<IHaveFactor>(builder).Factor = factor;
            return builder;
        }

        public static IDeviceParameterBuilder WithNumberFormat(this IDeviceParameterBuilder builder, NumberFormat numberFormat)
        {
            GetCapability<IHaveNumberFormat>(builder).NumberFormat = numberFormat;
            return builder;
        }

        /// <summary>
        /// Only Min is changed and any Max set earlier is kept, so the order of the min and max
        /// calls does not matter.
        /// </summary>
        public static IDeviceParameterBuilder WithMinLimit(this IDeviceParameterBuilder builder, double min)
        {
            // A limiter is created on the first min or max call. After that, the existing Limiter
            // object is changed in place rather than replaced.
            var builderWithLimiter = GetCapability<IHaveLimiter>(builder);
            if (builderWithLimiter.Limiter == null)
            {
                // The new limiter has only Min set; Max keeps whatever default NumericLimiter
                // gives it.
                builderWithLimiter.Limiter = new NumericLimiter { Min = min };
            }
            else
            {
                builderWithLimiter.Limiter.Min = min;
            }

            return builder;
        }

        public static IDeviceParameterBuilder WithMaxLimit(this IDeviceParameterBuilder builder, double max)
        {
            var builderWithLimiter = GetCapability<IHaveLimiter>(builder);
            if (builderWithLimiter.Limiter == null)
            {
                // The new limiter has only Max set here; a later WithMinLimit fills in Min on the
                // same object.
                builderWithLimiter.Limiter = new NumericLimiter { Max = max };
            }
            else
            {
                builderWithLimiter.Limiter.Max = max;
            }

            return builder;
        }

        public static IDeviceParameterBuilder WithMultipleLimits(this IDeviceParameterBuilder builder, IEnumerable<NumericLimiter> limiters)
        {
            // ToList reads the sequence now, so later changes to it do not reach the builder; a
            // null sequence throws ArgumentNullException.
            GetCapability<IHaveMultipleLimits>(builder).LimiterList = limiters.ToList();
            return builder;
        }

        /// <summary>
        /// The function gets the scaled value and returns it, or NaN where it is out of range.
        /// </summary>
        public static IDeviceParameterBuilder WithNaNThresholdForScaledValue(this IDeviceParameterBuilder builder, Func<double, double> setScaledValueNaNIfOutOfRangeFunc)
        {
            // Replaces any threshold function set earlier.
            GetCapability<ICanSetScaledValueNaNIfOutOfRangeFunc>(builder).SetScaledValueNaNIfOutOfRangeFunc = setScaledValueNaNIfOutOfRangeFunc;
            return builder;
        }

        public static IDeviceParameterBuilder WithParameterBasedConverter(this IDeviceParameterBuilder builder, IParameterBasedValueConverter<double> converter)
        {
            // The converter is handed to the builder through its setter method rather than a
            // property.
            GetCapability<ICanSetParameterBasedNumericValueConverter>(builder).SetParameterBasedNumericValueConverter(converter);
            return builder;
        }

        #endregion

        #region Providing parameters

        public static IDeviceParameterBuilder WithUnitProvidingParameter<TUnitParameterType>(this IDeviceParameterBuilder builder)
            where TUnitParameterType : IUnitProvidingParameter
        {
            // Only the type is recorded; the builder looks up the parameter of that type itself.
            GetCapability<ICanSetUnitProvidingParameterType>(builder).SetUnitProvidingParameterType<TUnitParameterType>();
            return builder;
        }

        public static IDeviceParameterBuilder WithFactorProvidingParameter<TFactorParameterType>(this IDeviceParameterBuilder builder)
            where TFactorParameterType : IFactorProvidingParameter
        {
            // Records the factor-providing type; a direct factor from WithFactor remains a
            // separate setting.
            GetCapability<ICanSetFactorProvidingParameterType>(builder).SetFactorProvidingParameterType<TFactorParameterType>();
            return builder;
        }

        public static IDeviceParameterBuilder WithLimiterProvidingParameter<TLimiterProvidingParameter>(this IDeviceParameterBuilder builder)
            where TLimiterProvidingParameter : ILimiterProvidingParameter
        {
            // Records which parameter supplies limits, apart from any limiter set with
            // WithMinLimit or WithMaxLimit.
            GetCapability<ICanSetLimiterProvidingParameterType>(builder).SetLimiterProvidingParameterType<TLimiterProvidingParameter>();
            return builder;
        }

        public static IDeviceParameterBuilder WithOffsetProvidingParameter<TOffsetParameterType>(this IDeviceParameterBuilder builder)
            where TOffsetParameterType : IOffsetProvidingParameter
        {
            GetCapability<ICanSetOffsetProvidingParameterType>(builder).SetOffsetProvidingParameterType<TOffsetParameterType>();
            return builder;
        }

        public static IDeviceParameterBuilder WithNumberFormatProvidingParameter<TNumberFormatParameterType>(this IDeviceParameterBuilder builder)
            where TNumberFormatParameterType : INumberFormatProvidingParameter
        {
            GetCapability<ICanSetNumberFormatProvidingParameterType>(builder).SetNumberFormatProvidingParameterType<TNumberFormatParameterType>();
            return builder;
        }

        #endregion

        public static IDeviceParameterBuilder WithDetailedDeviceStatusDescriptions(this IDeviceParameterBuilder builder,
            IEnumerable<DetailedDeviceStatusDescription> detailedDeviceStatusDescriptions)
        {
            // Only array parameter builders accept this. The sequence is passed on as given,
            // without the ToList that WithMultipleLimits applies.
            GetCapability<IArrayParameterBuilder>(builder).CustomStatusDescriptions = detailedDeviceStatusDescriptions;
            return builder;
        }

        #region Helpers

        private static IDeviceParameterBuilder GetBuilder(IDeviceParameterBuilder builder)
        {
            // Used by every helper before the builder is used, so the failure names the builder
            // argument.
            return builder ?? throw new ArgumentNullException(nameof(builder));
        }

        internal static TCapability GetCapability<TCapability>(IDeviceParameterBuilder builder)
        {
            // The null check runs first, so a null builder throws ArgumentNullException rather
            // than the capability error.
            if (GetBuilder(builder) is TCapability capability)
            {
                return capability;
            }

            // A builder lacking the capability fails here, at chain time, with the interface name
            // in the message.
            throw new ArgumentException($"This builder does not implement {typeof(TCapability).Name}");
        }

        #endregion
    }
}
