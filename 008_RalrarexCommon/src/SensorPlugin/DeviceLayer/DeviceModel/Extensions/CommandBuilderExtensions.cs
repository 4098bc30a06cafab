/*
 * Fluent extensions that fill in an IDeviceCommandBuilder and return the same builder instance, so
 * calls can be chained in any order before the builder is used. Each method first throws
 * ArgumentNullException for a null builder and only then writes to it. Setters overwrite, so with
 * WithTitle("A").WithTitle("B") the builder keeps "B".
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions
{
    public static class CommandBuilderExtensions
    {
        public static IDeviceCommandBuilder WithTitle(this IDeviceCommandBuilder builder, string title)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.Title = title;

            return builder;
        }

        public static IDeviceCommandBuilder WithValue(this IDeviceCommandBuilder builder, ulong value)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.Value = value;

            return builder;
        }

        public static IDeviceCommandBuilder WithVariableId(this IDeviceCommandBuilder builder, string variableId)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.VariableId = variableId;

            return builder;
        }

        /// <summary>
        /// Takes no argument and only ever sets the flag to true; none of these extensions sets it
        /// back to false.
        /// </summary>
        public static IDeviceCommandBuilder WithUserNotify(this IDeviceCommandBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.WithUserNotify = true;

            return builder;
        }
        
        /// <summary>
        /// Adds through the builder's own AddDependentParameter instead of assigning, so each call
        /// registers one more dependent parameter type.
        /// </summary>
        public static IDeviceCommandBuilder WithDependentParameter<TDependentParameterType>(
            this IDeviceCommandBuilder builder) where TDependentParameterType : IDeviceParameter
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.AddDependentParameter<TDependentParameterType>();

            return builder;
        }
    }
}
