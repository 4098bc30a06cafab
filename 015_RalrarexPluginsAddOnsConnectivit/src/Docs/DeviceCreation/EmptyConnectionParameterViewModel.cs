/*
 * Stands in as the parameters view model when no editor matches the connection parameters; it only
 * holds the parameters it was given so callers can still read them.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.ViewModels;
using Caliburn.Micro;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;

[UsedImplicitly]
public class EmptyConnectionParameterViewModel : Screen, IDeviceCreationParametersViewModel
{
    public EmptyConnectionParameterViewModel(IDeviceConnectionParameters parameters)
    {
        Parameters = parameters;
    }

    public IDeviceConnectionParameters Parameters { get; }
}
