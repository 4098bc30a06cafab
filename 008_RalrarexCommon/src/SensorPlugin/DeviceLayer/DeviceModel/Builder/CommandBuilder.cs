using System;
using System.Collections;
using System.Collections.Generic;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    /// <summary>
    /// Builder for <see cref="IDeviceCommand"/>
    /// </summary>
    public class CommandBuilder<TBuilderOf> : IDeviceCommandBuilder
        where TBuilderOf : IDeviceCommand
    {
        private readonly List<IDeviceParameterBuilder> _dependentParameterBuilders = new List<IDeviceParameterBuilder>();

        #region IDeviceCommandBuilder Members

        /// <summary>
        /// Title of the command
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Write value for this command
        /// </summary>
        public ulong Value { get; set; }

        /// <summary>
        /// Id of variable as string
        /// </summary>
        public string VariableId { get; set; }

        /// <summary>
        /// Determines if the command should notify the user after its execution.
        /// </summary>
        public bool WithUserNotify { get; set; }

        /// <summary>
        /// Container of parameter builder
        /// </summary>
        public IParameterBuilderContainer ParameterBuilderContainer { get; set; }

        /// <summary>
        /// Checks if builder built the defined device parameter
        /// </summary>
        /// <typeparam name="T">Checks against defined device parameter</typeparam>
        public bool IsBuilderOf<T>()
        {
            // Only an exact type match counts; a base type or an interface does not match.
            return typeof(T) == typeof(TBuilderOf);
        }

        /// <summary>
        /// Builds the property
        /// </summary>
        /// <param name="commandContainer">Container of command which is going to add new build command</param>
        /// <param name="notificationService">Notification service for sending user notifications</param>
        public virtual IDeviceCommand Build(ICommandContainer commandContainer,
            INotificationService notificationService)
        {
            if (commandContainer == null)
            {
                throw new ArgumentNullException(nameof(commandContainer));
            }

            if (notificationService == null)
            {
                throw new ArgumentNullException(nameof(notificationService));
            }

            // With notification enabled, the DeviceCommand is wrapped, so the decorator created
            // below always receives the outer command.
            var command = CreateCommand(notificationService);
            // Every dependent builder must already have built its parameter; otherwise this throws
            // ParameterBuilderException.
            foreach (var dependentParameter in GetDependentParameters())
            {
                command.DependentParameters.Add(dependentParameter);
            }

            // TBuilderOf must have a constructor that takes an IDeviceCommand, and the decorator
            // is what gets registered in the container.
            var assignedCommand = Activator.CreateInstance(typeof(TBuilderOf), command) as IDeviceCommand;
            commandContainer.AddCommand<TBuilderOf>(assignedCommand);
            return assignedCommand;
        }

        /// <summary>
        /// Adds <see cref="IDeviceParameter"/> dependency
        /// </summary>
        /// <typeparam name="TDependentType">Type of dependent parameter</typeparam>
        public void AddDependentParameter<TDependentType>()
            where TDependentType : IDeviceParameter
        {
            // The ParameterBuilderContainer must be set first, because a null container throws
            // NullReferenceException before the ?? is reached. Because the container also records
            // the builder, the dependency gets built during BuildParameters.
            var parameterBuilder = ParameterBuilderContainer.GetParameterBuilder<TDependentType>()
                                   ?? throw new ParameterBuilderException("ParameterBuilderContainer is null");
            AddDependentBuilder(parameterBuilder);
        }

        #endregion

        /// <summary>
        /// Creates a command with or without user notification depends on <see cref="WithUserNotify"/>
        /// </summary>
        private IDeviceCommand CreateCommand(INotificationService notificationService)
        {
            if (!WithUserNotify)
            {
                return new DeviceCommand(Title, Value, VariableId);
            }

            return new NotifyingDeviceCommand(new DeviceCommand(Title, Value, VariableId), notificationService);
        }

        /// <summary>
        /// Returns the built parameters of all dependent builders
        /// </summary>
        private IEnumerable<IDeviceParameter> GetDependentParameters()
        {
            var dependentParameters = new List<IDeviceParameter>();
            foreach (var builder in _dependentParameterBuilders)
            {
                // This method never builds anything itself; it relies on BuildParameters having
                // run first.
                if (!builder.IsBuilt())
                {
                    throw new ParameterBuilderException("The parameter have to be build at this time");
                }

                dependentParameters.Add(builder.GetBuiltParameter());
            }

            return dependentParameters;
        }

        /// <summary>
        /// Adds builder to dependent builder list.
        /// </summary>
        /// <param name="builder">Builder to add.</param>
        private void AddDependentBuilder(IDeviceParameterBuilder builder)
        {
            _dependentParameterBuilders.Add(builder);
        }
    }
}
