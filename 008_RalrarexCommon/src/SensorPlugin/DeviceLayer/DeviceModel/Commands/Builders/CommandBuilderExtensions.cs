/*
 * Fluent setters for an IDeviceCommandBuilder. Each one writes a single setting onto the builder
 * and returns that same instance, so calls chain, as in the GetBuilder methods of the typed
 * commands. Nothing is built here; the settings take effect only when the builder builds.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders
{
    public static class CommandBuilderExtensions
    {
        public static IDeviceCommandBuilder WithTitle(this IDeviceCommandBuilder builder, string title)
        {
            GetBuilder(builder).Title = title;
            return builder;
        }

        public static IDeviceCommandBuilder WithValue(this IDeviceCommandBuilder builder, ulong value)
        {
            GetBuilder(builder).Value = value;
            return builder;
        }

        public static IDeviceCommandBuilder WithVariableId(this IDeviceCommandBuilder builder, string variableId)
        {
            GetBuilder(builder).VariableId = variableId;
            return builder;
        }

        public static IDeviceCommandBuilder WithUserNotify(this IDeviceCommandBuilder builder)
        {
            // This only switches the flag on. No method here switches it off again.
            GetBuilder(builder).WithUserNotify = true;
            return builder;
        }

        /// <summary>
        /// The command waits this long before it is executed.
        /// </summary>
        public static IDeviceCommandBuilder WithDelay(this IDeviceCommandBuilder builder, TimeSpan delay)
        {
            builder.BeforeExecutionDelay = delay;
            return builder;
        }

        public static IDeviceCommandBuilder WithDependentParameter<TDependentParameterType>(this IDeviceCommandBuilder builder)
            where TDependentParameterType : IDeviceParameter
        {
            // Only the parameter type is stored here. The parameter instance is looked up later,
            // from a parameter container, once one exists.
            GetBuilder(builder).AddDependentParameterType<TDependentParameterType>();
            return builder;
        }

        private static IDeviceCommandBuilder GetBuilder(IDeviceCommandBuilder builder)
        {
            // A null builder is rejected with ArgumentNullException before any property is
            // touched.
            return builder ?? throw new ArgumentNullException(nameof(builder));
        }
    }
}
