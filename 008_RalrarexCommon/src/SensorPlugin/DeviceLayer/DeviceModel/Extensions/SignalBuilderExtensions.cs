/*
 * Fluent setters for IDeviceSignalBuilder: each method assigns properties on the builder it is
 * given and returns that same builder, so calls can be chained. Title, tooltip and id are set on
 * the base interface, while factor, NaN threshold, unit, number format and interval are reached by
 * testing the builder against a narrower interface and throwing ArgumentException when it does not
 * implement it. WithMultipleSources builds signal descriptors from a source-selection parameter
 * and description lists, and adds a write descriptor only for PDO builders. Calling a method twice
 * reassigns the property, so the last call wins.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions
{
    public static class SignalBuilderExtensions
    {
        /// <summary>
        /// Throws ArgumentNullException for a null builder, and a null title is assigned as is.
        /// </summary>
        public static IDeviceSignalBuilder WithTitle(this IDeviceSignalBuilder builder, string title)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.Title = title;

            return builder;
        }

        public static IDeviceSignalBuilder WithToolTip(this IDeviceSignalBuilder builder, string toolTip)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.TitleToolTip = toolTip;

            return builder;
        }

        public static IDeviceSignalBuilder WithId(this IDeviceSignalBuilder builder, string id)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.Id = id;

            return builder;
        }

        /// <summary>
        /// Unlike the other setters, this one has no null check: a null builder fails the type test
        /// and raises ArgumentException rather than ArgumentNullException.
        /// </summary>
        public static IDeviceSignalBuilder WithNaNThreshold(this IDeviceSignalBuilder builder,
            Func<double, double> setNaNIfOutOfRangeFunc)
        {
            var numericSignalBuilder = builder as INumericSignalBuilder;
            if (!(builder is INumericSignalBuilder))
            {
                throw new ArgumentException(
                    $"This builder does not implement {nameof(INumericSignalBuilder)}");
            }

            // The function is only stored here, not called, and a null function is assigned as
            // well.
            numericSignalBuilder.SetNaNIfOutOfRangeFunc = setNaNIfOutOfRangeFunc;

            return builder;
        }

        /// <summary>
        /// Only builders implementing INumericSignalBuilder accept a factor, and others throw
        /// ArgumentException after the null check.
        /// </summary>
        public static IDeviceSignalBuilder WithFactor(this IDeviceSignalBuilder builder, double factor)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            if (builder is INumericSignalBuilder numericSignalBuilder)
            {
                numericSignalBuilder.Factor = factor;
            }
            else
            {
                throw new ArgumentException(
                    $"This builder does not implement {nameof(INumericSignalBuilder)}");
            }

            return builder;
        }

        /// <summary>
        /// Unit and number format go through IHaveUnit and IHaveNumberFormat, so they work on any
        /// builder implementing those interfaces, numeric or not.
        /// </summary>
        public static IDeviceSignalBuilder WithUnit(this IDeviceSignalBuilder builder, Unit unit)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            if (builder is IHaveUnit unitSignalBuilder)
            {
                unitSignalBuilder.Unit = unit;
            }
            else
            {
                throw new ArgumentException(
                    $"This builder does not implement {nameof(IHaveUnit)}");
            }

            return builder;
        }

        public static IDeviceSignalBuilder WithNumberFormat(this IDeviceSignalBuilder builder,
            NumberFormat numberFormat)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            if (builder is IHaveNumberFormat numberFormatSignalBuilder)
            {
                numberFormatSignalBuilder.NumberFormat = numberFormat;
            }
            else
            {
                throw new ArgumentException(
                    $"This builder does not implement {nameof(IHaveNumberFormat)}");
            }

            return builder;
        }

        /// <summary>
        /// Numeric builders are tested first, then state builders, so a builder implementing both
        /// gets the interval through the numeric interface only.
        /// </summary>
        public static IDeviceSignalBuilder WithInterval(this IDeviceSignalBuilder builder, double intervalMs)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            if (builder is INumericSignalBuilder numericSignalBuilder)
            {
                numericSignalBuilder.IntervalMs = intervalMs;
            }
            else if (builder is IStateSignalBuilder stateSignalBuilder)
            {
                stateSignalBuilder.IntervalMs = intervalMs;
            }
            else
            {
                throw new ArgumentException(
                    $"This builder does not implement {nameof(INumericSignalBuilder)}");
            }

            return builder;
        }

        /// <summary>
        /// Has no null check, so a null builder fails with NullReferenceException on the first
        /// assignment.
        /// </summary>
        public static IDeviceSignalBuilder WithMultipleSources(this IDeviceSignalBuilder builder,
            IStateParameter sourceSelectionParameter, IEnumerable<IDeviceSignalDescription> signalDescriptions,
            IEnumerable<IDeviceSignalDescription> writeSignalDescriptions = null)
        {
            builder.SignalDescriptor = new DeviceSignalDescriptor(sourceSelectionParameter, signalDescriptions);

            // Only PDO builders get a write descriptor, and other builders ignore
            // writeSignalDescriptions. When that argument is left null, a PDO builder still gets a
            // descriptor built from null.
            if (builder is IPdoSignalBuilder pdoSignalBuilder)
            {
                pdoSignalBuilder.WriteSignalDescriptor =
                    new DeviceSignalDescriptor(sourceSelectionParameter, writeSignalDescriptions);
            }

            return builder;
        }
    }
}
