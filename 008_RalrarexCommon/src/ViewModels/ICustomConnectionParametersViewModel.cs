/*
 * Creation-parameters view model that adds a check of a given connection-parameter set.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.ViewModels
{
    public interface ICustomConnectionParametersViewModel : IDeviceCreationParametersViewModel
    {
        bool ValidFor(IDeviceConnectionParameters parameters);
    }
}
