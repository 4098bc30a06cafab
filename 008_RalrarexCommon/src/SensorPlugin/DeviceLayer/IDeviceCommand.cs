/*
 * Device-bound command carrying a title, a variable id, a ulong value and the matching ulong?
 * sensor variable. It also holds a list of dependent parameters, and can be sent synchronously
 * with a bool result or asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IDeviceCommand : IDeviceAssignable
    {
        string Title { get; }
        string VariableId { get; }
        ulong Value { get; }
        ISensorVariable<ulong?> Variable { get; }
        List<IDeviceParameter> DependentParameters { get; }
        bool SendCommand();
        Task SendCommandAsync();
    }
}
