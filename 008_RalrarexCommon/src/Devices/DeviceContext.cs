using System;
using System.Threading.Tasks;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// A device with the description and parameters it was created from; Close runs the given
    /// close action.
    /// </summary>
    public class DeviceContext : IDeviceContext
    {
        private readonly Func<Task> _close;

        public DeviceContext(IDevice device, DeviceDescription description, IDeviceConnectionParameters connectionParameters, Func<Task> close)
        {
            Device = device;
            Description = description;
            ConnectionParameters = connectionParameters;
            _close = close;
        }

        public IDevice Device { get; }

        public DeviceDescription Description { get; }

        public IDeviceConnectionParameters ConnectionParameters { get; }

        public Task Close()
        {
            return _close();
        }
    }
}
