/*
 * Keeps the builders for device parameters, commands and signals and runs only those that were
 * requested. Each Get*Builder<T> call looks for a builder of T among the injected builders, then
 * among those already requested, and finally asks T's static GetBuilder method through reflection.
 * The found builder is added once to a build list. The Build* methods walk those lists in request
 * order, so builders must be fetched and configured before BuildParameters, BuildCommands or
 * BuildSignals is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    /// <summary>
    /// Container for all builder.
    /// </summary>
    public class BuilderContainer : IBuilderContainer
    {
        /// <summary>
        /// Injected builders are searched first, but being here alone does not make a builder run.
        /// </summary>
        private readonly IEnumerable<IDeviceCommandBuilder> _commandBuilders;
        /// <summary>
        /// Builders requested through GetCommandBuilder, in request order; BuildCommands builds
        /// only these.
        /// </summary>
        private readonly List<IDeviceCommandBuilder> _commandsBuildList = new List<IDeviceCommandBuilder>();
        private readonly INotificationService _notificationService;
        private readonly IEnumerable<IDeviceParameterBuilder> _parameterBuilders;
        private readonly List<IDeviceParameterBuilder> _parameterBuildList = new List<IDeviceParameterBuilder>();
        private readonly IEnumerable<IDeviceSignalBuilder> _signalBuilders;
        private readonly List<IDeviceSignalBuilder> _signalsBuildList = new List<IDeviceSignalBuilder>();

        /// <summary>
        /// Constructor for <see cref="BuilderContainer"/>
        /// </summary>
        /// <param name="parameterBuilders">Set of <see cref="IDeviceParameterBuilder"/></param>
        /// <param name="commandBuilders">Set of <see cref="IDeviceCommandBuilder"/></param>
        /// <param name="signalBuilders">Set of <see cref="IDeviceSignalBuilder"/></param>
        /// <param name="notificationService">Notification service for user notifications</param>
        public BuilderContainer(IEnumerable<IDeviceParameterBuilder> parameterBuilders,
            IEnumerable<IDeviceCommandBuilder> commandBuilders,
            IEnumerable<IDeviceSignalBuilder> signalBuilders,
            INotificationService notificationService)
        {
            // Each dependency is required, and a null throws ArgumentNullException at
            // construction.
            _parameterBuilders = parameterBuilders ?? throw new ArgumentNullException(nameof(parameterBuilders));
            _commandBuilders = commandBuilders ?? throw new ArgumentNullException(nameof(commandBuilders));
            _signalBuilders = signalBuilders ?? throw new ArgumentNullException(nameof(signalBuilders));
            _notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
        }

        /// <summary>
        /// Build all parameter builders
        /// </summary>
        public void BuildParameters(IDeviceModel deviceModel)
        {
            foreach (var deviceParameterBuilder in _parameterBuildList)
            {
                // The container passes itself so that builders can reach other builders, and
                // deviceModel is the parameter container the results are registered in.
                deviceParameterBuilder.Build(this, deviceModel);
            }
        }

        /// <summary>
        /// Build all command builders
        /// </summary>
        public void BuildCommands(IDeviceModel deviceModel)
        {
            foreach (var deviceCommandBuilder in _commandsBuildList)
            {
                // Commands receive the notification service so that those marked for user
                // notification can be wrapped with it.
                deviceCommandBuilder.Build(deviceModel, _notificationService);
            }
        }

        /// <summary>
        /// Build all signals builders
        /// </summary>
        public void BuildSignals(IDeviceModel deviceModel)
        {
            foreach (var deviceSignalBuilder in _signalsBuildList)
            {
                deviceSignalBuilder.Build(deviceModel);
            }
        }

        /// <summary>
        /// Returns a <see cref="IDeviceParameterBuilder"/> built with the <see cref="IDeviceParameter"/> of TPropertyInterface Type
        /// </summary>
        public IDeviceParameterBuilder GetParameterBuilder<T>() where T : IDeviceParameter
        {
            // For example, a T with no injected builder gets a new builder from T.GetBuilder on
            // the first call, and the second call finds that same instance in _parameterBuildList,
            // so its configuration is kept.
            var parameterBuilder =
                _parameterBuilders.FirstOrDefault(x => x.IsBuilderOf<T>())
                ?? _parameterBuildList.FirstOrDefault(x => x.IsBuilderOf<T>())
                ?? (IDeviceParameterBuilder) GetBuilderFromType<T>();

            // This is set on every call so that the builder can resolve its own dependencies
            // through this container, as AddDependentParameter does.
            parameterBuilder.ParameterBuilderContainer = this;
            // The Contains check keeps a builder from being listed, and later built, twice.
            if (!_parameterBuildList.Contains(parameterBuilder))
            {
                _parameterBuildList.Add(parameterBuilder);
            }

            return parameterBuilder;
        }

        /// <summary>
        /// Returns a <see cref="IDeviceCommandBuilder"/> built with the <see cref="IDeviceCommand"/> of TPropertyInterface Type
        /// </summary>
        public IDeviceCommandBuilder GetCommandBuilder<T>() where T : IDeviceCommand
        {
            // This uses the same three-step lookup as GetParameterBuilder.
            var commandBuilder =
                _commandBuilders.FirstOrDefault(x => x.IsBuilderOf<T>())
                ?? _commandsBuildList.FirstOrDefault(x => x.IsBuilderOf<T>())
                ?? (IDeviceCommandBuilder) GetBuilderFromType<T>();

            commandBuilder.ParameterBuilderContainer = this;
            if (!_commandsBuildList.Contains(commandBuilder))
            {
                _commandsBuildList.Add(commandBuilder);
            }

            return commandBuilder;
        }

        /// <summary>
        /// Returns a <see cref="IDeviceSignalBuilder"/> built with the <see cref="IDeviceSignal"/> of TPropertyInterface Type
        /// </summary>
        public IDeviceSignalBuilder GetSignalBuilder<T>() where T : IDeviceSignal
        {
            var signalBuilder =
                _signalBuilders.FirstOrDefault(x => x.IsBuilderOf<T>())
                ?? _signalsBuildList.FirstOrDefault(x => x.IsBuilderOf<T>())
                ?? (IDeviceSignalBuilder) GetBuilderFromType<T>();
            if (!_signalsBuildList.Contains(signalBuilder))
            {
                _signalsBuildList.Add(signalBuilder);
            }

            return signalBuilder;
        }

        /// <summary>
        /// Reflection helper method to get builder from device parameter bases on GetBuilder method type T.
        /// </summary>
        private static object GetBuilderFromType<T>()
        {
            // GetMethods without binding flags searches public methods only, so GetBuilder must be
            // public and static on T.
            var method = typeof(T).GetMethods().FirstOrDefault(m => m.IsStatic && m.Name == "GetBuilder");
            // A type without GetBuilder cannot be resolved, so an ArgumentException is thrown.
            if (method == null)
            {
                throw new ArgumentException("There is no GetBuilder method in " + typeof(T).FullName);
            }

            // The static method is invoked without arguments, and a null result is also rejected;
            // the caller casts the result to its builder interface.
            return method.Invoke(null, null) ?? throw new ArgumentException("There is no builder for " + typeof(T).FullName);
        }
    }
}
