/*
 * A container screen that holds a device group's component screens in an observable collection,
 * together with device model event connection, access restriction and visibility.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups
{
    public interface IDeviceGroupComponentsContainerViewModel : IDeviceModelEventConnectable, IHaveDeviceAccessRestriction, IScreen, IHaveVisibility
    {
        ObservableCollection<IScreen> DeviceGroupComponents { get; }
    }
}
