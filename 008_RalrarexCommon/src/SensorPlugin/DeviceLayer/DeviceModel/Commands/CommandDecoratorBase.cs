/*
 * Every property is re-read from the wrapped command on each access and nothing is copied at
 * construction, so changes on the inner command show through at once. DeviceCommandBuilder.Build
 * creates these decorators by reflection, around either a plain or a notifying command.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Shared base of the typed commands; forwards every member to the one wrapped command, which
    /// owns all state. The derived type only gives the command its identity in the device model.
    /// </summary>
    public abstract class CommandDecoratorBase : IDeviceCommand
    {
        #region Private properties

        private readonly IDeviceCommand _command;

        #endregion

        #region Ctor

        protected CommandDecoratorBase(IDeviceCommand command)
        {
            // Rejecting null here means no forwarding member needs its own check. Derived types
            // reach this through a public constructor with the same single parameter, which
            // Build's reflection call relies on.
            _command = command ?? throw new ArgumentNullException(nameof(command));
        }

        #endregion

        #region Public properties

        public string VariableId => _command.VariableId;

        public ulong Value => _command.Value;

        public TimeSpan? BeforeExecutionDelay => _command.BeforeExecutionDelay;

        public ISensorVariable<ulong?> Variable => _command.Variable;

        public bool IsDeviceAssigned => _command.IsDeviceAssigned;

        public IList<IDeviceParameter> DependentParameters => _command.DependentParameters;

        public string Title
        {
            get => _command.Title;
            // Title and TitleToolTip are the only settable properties. Setting them on the
            // decorator changes the wrapped command.
            set => _command.Title = value;
        }

        public string TitleToolTip
        {
            get => _command.TitleToolTip;
            set => _command.TitleToolTip = value;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// When the builder wrapped a NotifyingDeviceCommand, sending goes through it.
        /// </summary>
        public bool SendCommand() => _command.SendCommand();

        public Task SendCommandAsync() => _command.SendCommandAsync();

        public void AssignDevice(ISensor sensor) => _command.AssignDevice(sensor);

        public void UnAssignDevice() => _command.UnAssignDevice();

        public void AddDependentParameter(IDeviceParameter parameter) => _command.AddDependentParameter(parameter);

        public void SetSyncEngine(IVariableSyncEngine syncEngine) => _command.SetSyncEngine(syncEngine);

        #endregion
    }
}
