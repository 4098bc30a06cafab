/*
 * Holds device group component containers and component screens in observable collections, and
 * loads components for a sensor through EnsureComponentsAreLoaded.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.Devices;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

public interface IHaveDeviceGroupComponents {
    ObservableCollection<IDeviceGroupComponentsContainerViewModel> DeviceGroupComponentContainers { get; }
    ObservableCollection<IScreen> DeviceGroupComponents { get; }
    void EnsureComponentsAreLoaded(ISensor sensor);
}
