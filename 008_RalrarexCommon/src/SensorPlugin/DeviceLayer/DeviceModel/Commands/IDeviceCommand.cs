/*
 * A command targets one variable through VariableId and the Variable it resolves to, and sends a
 * ulong Value after an optional delay. Variable is typed ulong?, so it can hold no value even
 * though Value cannot.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

public interface IDeviceCommand : IDeviceAssignable, IManagedDeviceItem, IHaveTitle, IHaveDependentParameters, IUseSyncEngine
{
    string VariableId { get; }
    ulong Value { get; }
    TimeSpan? BeforeExecutionDelay { get; }
    ISensorVariable<ulong?> Variable { get; }
    /// <summary>
    /// Reports its outcome as a bool, while the async form reports only through its task.
    /// </summary>
    bool SendCommand();
    Task SendCommandAsync();
}
