/*
 * Sends a fixed number to one device variable as a command. AssignDevice looks up the variable by
 * id at sub-index 0. SendCommand writes Value into it, pushes it to the device, then forces every
 * dependent parameter to re-read so they show what the command changed. SendCommandAsync runs the
 * same synchronous path on a thread-pool thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public sealed class DeviceCommand : IDeviceCommand
    {
        public DeviceCommand(string title, ulong value, string variableId)
        {
            Title = title;
            Value = value;
            VariableId = variableId;
        }

        /// <summary>
        /// Read after each send by UpdateDependentParameters, and AddDependentParameter keeps its
        /// entries unique.
        /// </summary>
        public IList<IDeviceParameter> DependentParameters { get; } = new List<IDeviceParameter>();
        public ISensorVariable<ulong?> Variable { get; private set; }
        public string VariableId { get; }
        public ulong Value { get; }
        public string Title { get; set; }
        public string TitleToolTip { get; set; }
        /// <summary>
        /// When set, sending waits this long before the value is written.
        /// </summary>
        public TimeSpan? BeforeExecutionDelay { get; set; }

        public void UnAssignDevice()
        {
            IsDeviceAssigned = false;
        }

        public bool IsDeviceAssigned { get; private set; }

        public void AssignDevice(Devices.ISensor sensor)
        {
            // A null sensor also yields null here and so throws the same not-found exception. The
            // sub-index is always 0.
            Variable = sensor?.GetVariable<ISensorVariable<ulong?>>(VariableId, 0);
            if (Variable == null)
            {
                throw new InvalidDeviceModelException($"Variable {VariableId}: not found for sensor device");
            }

            IsDeviceAssigned = true;
        }

        public void AddDependentParameter(IDeviceParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(nameof(parameter));
            }

            // Contains uses the list's default equality, so adding the same instance twice keeps
            // one entry and each dependent is refreshed once per send.
            if (!DependentParameters.Contains(parameter))
            {
                DependentParameters.Add(parameter);
            }
        }

        /// <summary>
        /// A command writes its variable directly when sent, so it keeps no sync engine.
        /// </summary>
        public void SetSyncEngine(IVariableSyncEngine syncEngine)
        {
        }

        public bool SendCommand()
        {
            if (Variable == null)
            {
                // Returns false before assignment instead of throwing. True only means the value
                // was stored in the variable and WriteToDevice returned.
                return false;
            }

            if (BeforeExecutionDelay.HasValue)
            {
                // Thread.Sleep blocks the calling thread for the whole delay, and SendCommandAsync
                // moves that wait onto a pool thread.
                Thread.Sleep(BeforeExecutionDelay.Value);
            }

            Variable.Value = Value;
            Variable.WriteToDevice();

            // Runs after the write, so dependents read the state the command produced.
            UpdateDependentParameters();
            return true;
        }

        public async Task SendCommandAsync()
        {
            // The bool result of SendCommand is discarded, so an async caller cannot see that no
            // variable was assigned. Exceptions surface when the task is awaited.
            await Task.Run(this.SendCommand);
        }

        private void UpdateDependentParameters()
        {
            foreach (var dependentParameter in DependentParameters)
            {
                dependentParameter.ForceUpdate();
            }
        }
    }
}
