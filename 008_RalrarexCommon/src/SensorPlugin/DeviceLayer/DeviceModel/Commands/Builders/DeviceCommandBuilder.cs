/*
 * Collects command settings, then Build turns them into a typed command in three layers: a
 * DeviceCommand carrying title, value and variable, an optional NotifyingDeviceCommand around it,
 * and the TBuilderOf decorator outermost. Dependent parameters are recorded as getters up front
 * and attached only in AddDependentParametersAfterBuild. The required order is therefore settings,
 * then Build, then AddDependentParametersAfterBuild, linked by the field that keeps the built
 * command.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders
{
    /// <summary>
    /// Builds a device command that writes Value to the variable VariableId, wrapped into the
    /// decorator TBuilderOf, which takes the command in its constructor. With WithUserNotify the
    /// command tells the user when it is sent.
    /// </summary>
    public class DeviceCommandBuilder<TBuilderOf> : IDeviceCommandBuilder
        where TBuilderOf : IDeviceCommand
    {
        #region Members

        /// <summary>
        /// Getters run in the order they were added. Each one maps a container to the parameter to
        /// attach.
        /// </summary>
        private readonly List<Func<IParameterContainer, IDeviceParameter>> _dependentParameterGetters =
            new List<Func<IParameterContainer, IDeviceParameter>>();

        /// <summary>
        /// Build sets this and AddDependentParametersAfterBuild reads it. Each Build call replaces
        /// it, so parameters go to the latest command only.
        /// </summary>
        private IDeviceCommand _builtCommand;

        #endregion

        #region Properties

        public string Title { get; set; }

        public string TitleToolTip { get; set; }

        public ulong Value { get; set; }

        public string VariableId { get; set; }

        public bool WithUserNotify { get; set; }

        public TimeSpan? BeforeExecutionDelay { get; set; }

        #endregion

        #region Methods

        public IDeviceCommand Build(IComponentContext componentContext)
        {
            var command = new DeviceCommand(Title, Value, VariableId)
            {
                TitleToolTip = TitleToolTip,
                BeforeExecutionDelay = BeforeExecutionDelay
            };
            // The notification service is resolved only when notify is on, so otherwise the
            // context needs no INotificationService registration.
            IDeviceCommand baseCommand = WithUserNotify
                ? new NotifyingDeviceCommand(command, componentContext.Resolve<INotificationService>())
                : command;
            // TBuilderOf needs a public constructor that takes one IDeviceCommand. Otherwise this
            // reflection call throws.
            _builtCommand = (IDeviceCommand) Activator.CreateInstance(typeof(TBuilderOf), baseCommand);
            return _builtCommand;
        }

        public bool IsBuilderOf<T>() where T : IDeviceCommand
        {
            // This is an exact type match. For example, on
            // DeviceCommandBuilder<DeviceResetCommand>, IsBuilderOf<IDeviceResetCommand>() returns
            // false.
            return typeof(T) == typeof(TBuilderOf);
        }

        public bool IsBuilderOf(Type commandType)
        {
            return commandType == typeof(TBuilderOf);
        }

        public void AddDependentParameterType<TDependentType>() where TDependentType : IDeviceParameter
        {
            // The lookup runs when the getter is invoked, against the container passed at that
            // time.
            _dependentParameterGetters.Add(parameterContainer => parameterContainer.GetParameter<TDependentType>());
        }

        public void AddDependentParameterInstance(IDeviceParameter parameterInstance)
        {
            if (parameterInstance == null)
            {
                throw new ArgumentNullException(nameof(parameterInstance));
            }

            // This getter returns the fixed instance and ignores the container.
            _dependentParameterGetters.Add(_ => parameterInstance);
        }

        /// <summary>
        /// Must run after the build, once the container holds the parameters; they are read again
        /// after the command was sent.
        /// </summary>
        public void AddDependentParametersAfterBuild(IParameterContainer parameterContainer)
        {
            // Each call runs every getter again.
            foreach (var getDependentParameter in _dependentParameterGetters)
            {
                _builtCommand.AddDependentParameter(getDependentParameter(parameterContainer));
            }
        }

        #endregion
    }
}
