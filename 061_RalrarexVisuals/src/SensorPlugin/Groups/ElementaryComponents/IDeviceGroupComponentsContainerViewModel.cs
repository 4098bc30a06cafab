/*
 * Screen holding device group component screens in an observable collection, plus device event
 * wiring, disposal, access restriction, dynamic visibility and notifications.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public interface IDeviceGroupComponentsContainerViewModel : IDeviceModelEventConnectable, IDisposable, IScreen, IHaveDeviceAccessRestriction, IHaveDynamicVisibility, INeedNotificationService {
    ObservableCollection<IScreen> DeviceGroupComponents { get; }
}
