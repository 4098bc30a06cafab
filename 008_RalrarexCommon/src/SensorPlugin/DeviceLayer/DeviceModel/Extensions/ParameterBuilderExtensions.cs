/*
 * Fluent extensions that configure an IDeviceParameterBuilder and return the same instance for
 * chaining. Properties that every builder has, such as Title, Id, SubIndex and UpdateIntervalMs,
 * are set directly after a null check. Other settings live on optional capability interfaces
 * (IHaveUnit, IHaveNumberFormat, IHaveLimiter, the ICanSet… interfaces). For those, the builder is
 * tested with a pattern match and ArgumentException is thrown when the builder lacks that
 * interface. A chain therefore fails at the first extension the concrete builder does not support.
 * Calls that edit the same state, such as the limit setters, act on one shared object in call
 * order.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions
{
    public static class ParameterBuilderExtensions
    {
        public static IDeviceParameterBuilder WithNumberFormat(
            this IDeviceParameterBuilder builder,
            NumberFormat numberFormat)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            // The pattern match both checks the capability and casts to it, so one test picks
            // between setting the value and throwing.
            if (builder is IHaveNumberFormat builderWithNumberFormat)
            {
                builderWithNumberFormat.NumberFormat = numberFormat;
            }
            else
            {
                throw new ArgumentException($"This builder does not implement {nameof(IHaveNumberFormat)}");
            }

            return builder;
        }

        public static IDeviceParameterBuilder WithTitle(this IDeviceParameterBuilder builder, string title)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.Title = title;

            return builder;
        }

        public static IDeviceParameterBuilder WithToolTip(this IDeviceParameterBuilder builder, string toolTip)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            // Fills the builder's TitleToolTip property; the extension's name leaves out the word
            // Title.
            builder.TitleToolTip = toolTip;

            return builder;
        }

        public static IDeviceParameterBuilder WithUnit(this IDeviceParameterBuilder builder, Unit unit)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            if (builder is IHaveUnit builderWithUnit)
            {
                builderWithUnit.Unit = unit;
            }
            else
            {
                throw new ArgumentException($"This builder does not implement {nameof(IHaveUnit)}");
            }

            return builder;
        }

        /// <summary>
        /// Has no separate null check. A null builder fails the `is` test and throws
        /// ArgumentException, not ArgumentNullException. The same holds for the other provider
        /// setters, WithFactor, both limit setters and WithDetailedDeviceStatusDescriptions.
        /// </summary>
        public static IDeviceParameterBuilder WithUnitProvidingParameter<TUnitParameterType>(
            this IDeviceParameterBuilder builder) where TUnitParameterType : IUnitProvidingParameter
        {
            if (builder is ICanSetUnitProvidingParameter builderWithUnitProviderParameter)
            {
                // Passes only the type argument. The builder records which parameter type will
                // supply the unit, and no instance is created here.
                builderWithUnitProviderParameter.SetUnitProvidingParameter<TUnitParameterType>();
            }
            else
            {
                throw new ArgumentException(
                    $"This builder does not implement {nameof(ICanSetUnitProvidingParameter)}");
            }

            return builder;
        }

        public static IDeviceParameterBuilder WithFactorProvidingParameter<TFactorParameterType>(
            this IDeviceParameterBuilder builder) where TFactorParameterType : IFactorProvidingParameter
        {
            if (builder is ICanSetFactorProvidingParameter builderWithFactorProviderParameter)
            {
                builderWithFactorProviderParameter.SetFactorProvidingParameter<TFactorParameterType>();
            }
            else
            {
                throw new ArgumentException(
                    $"This builder does not implement {nameof(ICanSetFactorProvidingParameter)}");
            }

            return builder;
        }

        public static IDeviceParameterBuilder WithLimiterProvidingParameter<TLimiterProvidingParameter>(
            this IDeviceParameterBuilder builder) where TLimiterProvidingParameter : ILimiterProvidingParameter
        {
            if (builder is ICanSetLimiterProvidingParameter builderWithLimiterProviderParameter)
            {
                builderWithLimiterProviderParameter.SetLimiterProvidingParameter<TLimiterProvidingParameter>();
            }
            else
            {
                throw new ArgumentException(
                    $"This builder does not implement {nameof(ICanSetLimiterProvidingParameter)}");
            }

            return builder;
        }

        public static IDeviceParameterBuilder WithOffsetProvidingParameter<TOffsetParameterType>(
            this IDeviceParameterBuilder builder) where TOffsetParameterType : IOffsetProvidingParameter
        {
            if (builder is ICanSetOffsetProvidingParameter builderWithOffsetProviderParameter)
            {
                builderWithOffsetProviderParameter.SetOffsetProvidingParameter<TOffsetParameterType>();
            }
            else
            {
                throw new ArgumentException(
                    $"This builder does not implement {nameof(ICanSetOffsetProvidingParameter)}");
            }

            return builder;
        }

        public static IDeviceParameterBuilder WithFactor(this IDeviceParameterBuilder builder, double factor)
        {
            // A factor can be set as a fixed value here or taken from another parameter through
            // WithFactorProvidingParameter; both depend on what the concrete builder implements.
            if (builder is IHaveFactor builderWithFactor)
            {
                builderWithFactor.Factor = factor;
            }
            else
            {
                throw new ArgumentException("This builder does not implement IHaveAFactor");
            }

            return builder;
        }

        public static IDeviceParameterBuilder WithVariableId(this IDeviceParameterBuilder builder, string id)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            // The variable id goes into the builder's Id property; the extension's name and the
            // property name differ.
            builder.Id = id;

            return builder;
        }

        public static IDeviceParameterBuilder WithSubIndex(this IDeviceParameterBuilder builder, int index)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.SubIndex = index;

            return builder;
        }

        public static IDeviceParameterBuilder WithDependentParameter<TDependentParameterType>(
            this IDeviceParameterBuilder builder) where TDependentParameterType : IDeviceParameter
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.AddDependentParameter<TDependentParameterType>();

            return builder;
        }

        public static IDeviceParameterBuilder WithUpdateIntervalMs(this IDeviceParameterBuilder builder,
            ulong updateIntervalMs)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.UpdateIntervalMs = updateIntervalMs;

            return builder;
        }

        /// <summary>
        /// Checks the capability first, so a builder without IHaveLimiter throws before any limiter
        /// is created.
        /// </summary>
        public static IDeviceParameterBuilder WithMinLimit(this IDeviceParameterBuilder builder, double min)
        {
            if (!(builder is IHaveLimiter builderWithLimiter))
            {
                throw new ArgumentException($"Builder should be of type {nameof(IHaveLimiter)}");
            }

            // Creates the limiter lazily and otherwise edits the existing one in place. With
            // WithMinLimit(0).WithMaxLimit(100), the first call creates a NumericLimiter with Min
            // 0 and the second sets Max 100 on that same object. If only one limit is set, the
            // other keeps NumericLimiter's default.
            if (builderWithLimiter.Limiter == null)
            {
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
            if (!(builder is IHaveLimiter builderWithLimiter))
            {
                throw new ArgumentException($"Builder should be of type {nameof(IHaveLimiter)}");
            }

            // Mirrors WithMinLimit, so the two limit setters can be called in either order and
            // still end up on one shared limiter.
            if (builderWithLimiter.Limiter == null)
            {
                builderWithLimiter.Limiter = new NumericLimiter { Max = max };
            }
            else
            {
                builderWithLimiter.Limiter.Max = max;
            }

            return builder;
        }

        public static IDeviceParameterBuilder WithDetailedDeviceStatusDescriptions(this IDeviceParameterBuilder builder,
            IEnumerable<DetailedDeviceStatusDescription> detailedDeviceStatusDescriptions)
        {
            // Matches only this exact closed generic builder type. Any other builder throws, even
            // another ArrayParameterBuilder with different type arguments.
            if (builder is ArrayParameterBuilder<DetailedDeviceStateParameter, byte[]> detailedDeviceStatusBuilder)
            {
                detailedDeviceStatusBuilder.DetailedDeviceStatusDescriptions = detailedDeviceStatusDescriptions;
            }
            else
            {
                throw new ArgumentException("This builder is not for type IDetailedDeviceStateParameter");
            }

            return builder;
        }
    }
}
