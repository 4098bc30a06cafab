/*
 * Exposes the connection parameters held by a device-creation parameters view model.
 */
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.ViewModels
{
    public interface IDeviceCreationParametersViewModel
    {
        IDeviceConnectionParameters Parameters { get; }
    }
}
