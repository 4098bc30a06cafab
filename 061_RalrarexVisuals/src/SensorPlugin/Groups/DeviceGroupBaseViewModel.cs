using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

using Caliburn.Micro;

using MoreLinq;

namespace Ralrarex.Visuals.SensorPlugin.Groups;

/// <summary>
///   A base class that provides most of the base functionality for a device group.
///   <para>
///     Deriving classes need only to fill the <see cref="DeviceGroupComponents" /> and
///     <see cref="DeviceGroupComponentContainers" /> collections with components.
///     Group components specific for a device type will need a specialized
///     ViewModel derived from this type.
///   </para>
/// </summary>
public abstract class DeviceGroupBaseViewModel<TDeviceModel> : GroupContentViewModelBase,
  IHaveDeviceAccessRestriction, IHaveDeviceGroupComponents, IDeviceModelEventConnectable,
  INeedNotificationService
  where TDeviceModel : class, IDeviceModel
{
  /// <summary>
  ///   The cache for parameters observed on the device model. This cache is used to connect and
  ///   disconnect the observed event handlers to and from the parameter ValueChanged events.
  /// </summary>
  private readonly
    Dictionary<IDeviceParameter, EventHandler<ValueChangedEventArgs<object>>>
    _observedParameters =
      new Dictionary<IDeviceParameter, EventHandler<ValueChangedEventArgs<object>>>();

  protected readonly IDeviceModelManager DeviceModelManager;

  /// <summary> The <see cref="ISensor" /> assigned to this group component. </summary>
  protected ISensor? AssignedSensor;

  /// <summary> An observable collection holding <see cref="IScreen" /> group components. </summary>
  public ObservableCollection<IScreen> DeviceGroupComponents { get; } =
    new ObservableCollection<IScreen>();

  /// <summary>
  ///   An observable collection holding section group component containers.
  /// </summary>
  public ObservableCollection<IDeviceGroupComponentsContainerViewModel>
    DeviceGroupComponentContainers { get; } =
    new ObservableCollection<IDeviceGroupComponentsContainerViewModel>();

  /// <summary> The <see cref="IDeviceModel" /> assigned to this group component. </summary>
  protected TDeviceModel? DeviceModel;

  /// <summary> Controls the read only property. </summary>
  private bool _isDeviceAccessRestricted;

  /// <summary> Controls the read only property. </summary>
  private bool _isReadOnly;

  /// <summary> The notification service used in this view model. </summary>
  private INotificationService? _notificationService;

  /// <summary>
  /// To control the IsVisible property update for every single component added
  /// </summary>
  private bool _suspendIsVisibleUpdate;

  /// <summary>
  /// Subscribing here lets IsVisible follow components being added or removed for the object's
  /// whole lifetime.
  /// </summary>
  protected DeviceGroupBaseViewModel(IDeviceModelManager deviceModelManager) {
    DeviceModelManager = deviceModelManager;

    SubscribeToCollectionChangedEvents();
  }

  public bool IsReadOnly {
    // The group is read-only when either the caller set it so or device access is restricted; the
    // two flags are kept apart so that lifting the restriction restores the caller's choice.
    get => _isReadOnly || _isDeviceAccessRestricted;
    set {
      _isReadOnly = value;
      NotifyOfPropertyChange(nameof(IsReadOnly));
    }
  }

  /// <summary>
  /// Handlers come from the observed-parameter cache, so calling this twice without a disconnect
  /// attaches each handler twice.
  /// </summary>
  public void ConnectDeviceModelEvents() {
    // Attach the device model value changed events.
    foreach (var param in _observedParameters.Keys)
      param.ValueChanged += _observedParameters[param];

    // Attach the device model value changed events for the other components.
    foreach (var viewModel in DeviceGroupComponents
                                .OfType<IDeviceModelEventConnectable>())
      viewModel.ConnectDeviceModelEvents();

    // Attach the device model value changed events for the device components containers.
    foreach (var viewModel in DeviceGroupComponentContainers)
      viewModel.ConnectDeviceModelEvents();
  }

  public void DisconnectDeviceModelEvents() {
    // Detach the device model value changed events.
    foreach (var param in _observedParameters.Keys)
      param.ValueChanged -= _observedParameters[param]; // Detach the device model value changed events for the other components.
    // Child components and containers are detached only after this group's own parameter handlers.
    foreach (var viewModel in DeviceGroupComponents
                                .OfType<IDeviceModelEventConnectable>())
      viewModel.DisconnectDeviceModelEvents();

    // Detach the device model value changed events for the device components containers.
    foreach (var viewModel in DeviceGroupComponentContainers)
      viewModel.DisconnectDeviceModelEvents();
  }

  public virtual void RestrictDeviceAccess(bool isRestricted) {
    foreach (var container in DeviceGroupComponentContainers) {
      container.RestrictDeviceAccess(isRestricted);
    }

    foreach (var component in DeviceGroupComponents.OfType<IHaveDeviceAccessRestriction>()) {
      component.RestrictDeviceAccess(isRestricted);
    }

    // Raises IsReadOnly rather than a restriction property, since only IsReadOnly is exposed.
    Set(ref _isDeviceAccessRestricted, isRestricted, nameof(IsReadOnly));
  }

  /// <summary>
  /// Builds components only when none exist yet, so repeated calls for the same group do nothing.
  /// </summary>
  public void EnsureComponentsAreLoaded(ISensor sensor) {
    if (DeviceGroupComponents.IsNullOrEmpty() &&
        DeviceGroupComponentContainers.IsNullOrEmpty()) {
      DeviceModel = GetDeviceModelFor(sensor) ??
                    throw new NullReferenceException(
                      $"No device model found for device [{sensor.Identity.UniqueId}].");

      InitializeDeviceGroupComponents();
    }
  }

  public void SetNotificationService(INotificationService notificationService) {
    _notificationService = notificationService;
  }

  public override void UpdateCurrentItem(IItemModelContainer? item) {
    base.UpdateCurrentItem(item);

    // The same sensor again leaves existing components untouched.
    if (CurrentItem?.ItemModel is not ISensor sensor || AssignedSensor == sensor)
      return;

    // Clearing and refilling the collections would otherwise recompute IsVisible on every single
    // change; it is computed once at the end.
    _suspendIsVisibleUpdate = true;

    // If the group is getting used by a different sensor, the components should be disposed so they can be re-created
    // for the newly assigned sensor's device model.
    if (DeviceGroupComponentContainers.Any() || DeviceGroupComponents.Any()) {
      DisposeDeviceGroupContainersAndComponents();
    }

    // Throws when the manager has no model of TDeviceModel's type for this sensor, before
    // AssignedSensor is updated.
    DeviceModel = GetDeviceModelFor(sensor) ??
                  throw new NullReferenceException(
                    $"No device model found for device [{sensor.Identity.UniqueId}].");

    AssignedSensor = sensor;

    // We check that the device model defined by the given SensorKind is valid. If it is, we
    // initialize the component.
    if (DeviceModel!.CheckValidation(AssignedSensor, out _)) {
      InitializeDeviceGroupComponents();
    }

    // Done after initialisation so that freshly created components receive the service.
    AssignNotificationServiceToComponents();

    _suspendIsVisibleUpdate = false;
    UpdateIsVisible();
  }

  public override void Dispose() {
    // Events are detached before disposal so that no handler reaches a disposed component.
    DisconnectDeviceModelEvents();
    DisposeDeviceGroupContainersAndComponents();
    UnsubscribeFromCollectionChangedEvents();
    base.Dispose();
  }

  /// <summary>
  /// Observed handlers are fed current values first, because changes made while inactive were not
  /// delivered.
  /// </summary>
  protected override async Task OnActivateAsync(CancellationToken cancellationToken) {
    // Refresh the observed parameters (the parameter values are certainly not up-to-date anymore
    // and wait for the event).
    RefreshObservedParameters();

    // Connect the value changed events from the device model.
    ConnectDeviceModelEvents();

    // Components are activated one after another, then the base screen.
    await ActivateComponents(cancellationToken);

    await base.OnActivateAsync(cancellationToken);
  }

  protected async Task ActivateComponents(CancellationToken cancellationToken) {
    // Activate the device group components and component containers.
    foreach (var item in DeviceGroupComponents) {
      await item.ActivateAsync(cancellationToken);
    }

    foreach (var container in DeviceGroupComponentContainers) {
      await container.ActivateAsync(cancellationToken);
    }
  }

  /// <summary>
  /// Events are detached first so that deactivating components no longer get value updates.
  /// </summary>
  protected override async Task OnDeactivateAsync(bool close,
    CancellationToken cancellationToken = default(CancellationToken)) {
    // Disconnect the value changed events from the device model.
    DisconnectDeviceModelEvents();

    // Deactivate the device screen signalling and control views.
    foreach (var item in DeviceGroupComponents) {
      await item.DeactivateAsync(close, cancellationToken);
    }

    foreach (var container in DeviceGroupComponentContainers) {
      await container.DeactivateAsync(close, cancellationToken);
    }

    await base.OnDeactivateAsync(close, cancellationToken);
  }

  /// <summary>
  ///   Creates an action to execute the device command.
  /// </summary>
  /// <param name="command">The device command.</param>
  /// <returns> An action to execute the given device command.</returns>
  protected Action CreateDeviceCommand(IDeviceCommand? command) =>
    () => command?.SendCommand();

  /// <summary>
  ///   Adds a new device group components container view model to the
  ///   <see cref="DeviceGroupComponentContainers" /> collection.
  /// </summary>
  /// <param name="deviceGroupContainerVm">The device group components container view model to add.</param>
  /// <returns>The added device group components container view model.</returns>
  protected TContainer AddComponentContainer<TContainer>(TContainer deviceGroupContainerVm)
    where TContainer : IDeviceGroupComponentsContainerViewModel {
    // ObservableCollection changes raise CollectionChanged for bound views, so additions are
    // marshalled to the UI thread.
    Execute.OnUIThread(() => {
      DeviceGroupComponentContainers.Add(deviceGroupContainerVm);
    });

    return deviceGroupContainerVm;
  }

  /// <summary>
  ///   An alias for <see cref="AddComponentContainer{TContainer}" />.
  /// </summary>
  /// <param name="s">The section view model to add.</param>
  protected T AddSection<T>(T s) where T : IDeviceGroupComponentsContainerViewModel =>
    AddComponentContainer(s);

  /// <summary>
  ///   Adds a new device group component view model to the <see cref="DeviceGroupComponents" />
  ///   collection.
  /// </summary>
  /// <param name="deviceGroupComponent">The device group component view model to add.</param>
  /// <returns>The added device group component view model.</returns>
  protected TC AddComponent<TC>(TC deviceGroupComponent) where TC : IScreen {
    Execute.OnUIThread(() => { DeviceGroupComponents.Add(deviceGroupComponent); });

    return deviceGroupComponent;
  }

  /// <summary>
  ///   Adds a new parameter and event handler to the <see cref="_observedParameters" /> cache.
  /// </summary>
  /// <param name="parameter">Device parameter.</param>
  /// <param name="eventHandler">Event handler.</param>
  /// <returns>The device parameter.</returns>
  protected TDP AddToObservedParameters<TDP>(TDP parameter,
    EventHandler<ValueChangedEventArgs<object>> eventHandler)
    where TDP : IDeviceParameter {
    // TryAdd keeps the first handler for a parameter; a second registration of the same parameter
    // is silently ignored.
    _observedParameters.TryAdd(parameter, eventHandler);
    return parameter;
  }

  /// <summary>
  /// Components are disposed on the calling thread but removed from the collections on the UI
  /// thread.
  /// </summary>
  protected virtual void DisposeDeviceGroupContainersAndComponents() {
    // Detach and drop the observed parameter handlers of the current components.
    foreach (var param in _observedParameters.Keys)
      param.ValueChanged -= _observedParameters[param];
    _observedParameters.Clear();

    // Dispose the device group container and component
    foreach (var container in DeviceGroupComponentContainers) {
      container.Dispose();
    }

    foreach (var component in DeviceGroupComponents.OfType<IDisposable>()) {
      component.Dispose();
    }

    Execute.OnUIThread(() => {
      DeviceGroupComponents.Clear();
      DeviceGroupComponentContainers.Clear();
    });
  }

  /// <summary>
  /// Returns null when the model is missing or is of a different type than TDeviceModel.
  /// </summary>
  protected TDeviceModel? GetDeviceModelFor(ISensor sensor) =>
    DeviceModelManager.GetDeviceModelFor(sensor) as TDeviceModel;

  protected void UpdateIsVisible() => IsVisible = EvaluateIsVisible();

  protected virtual bool EvaluateIsVisible() =>
    DeviceGroupComponents.Any() || DeviceGroupComponentContainers.Any();

  /// <summary>
  /// Assigns the notification service to the components only if it is notification supporting components.
  /// </summary>
  protected void AssignNotificationServiceToComponents() {
    // Every container gets the service, even a null one; plain components only get it if they
    // implement INeedNotificationService.
    DeviceGroupComponentContainers.ForEach(x => x.SetNotificationService(_notificationService));

    DeviceGroupComponents.OfType<INeedNotificationService>()
                         .ForEach(x => x.SetNotificationService(_notificationService));
  }

  /// <summary>
  ///   Invokes the event handlers of all observed parameters with the current parameter values.
  /// </summary>
  private void RefreshObservedParameters() {
    // Sends the current ValueObject through each handler as though a change event had fired.
    foreach (var parameter in _observedParameters.Keys)
      _observedParameters[parameter].Invoke(this,
        new ValueChangedEventArgs<object>(parameter.ValueObject));
  }

  private void SubscribeToCollectionChangedEvents() {
    DeviceGroupComponents.CollectionChanged += HandleComponentsChanged;
    DeviceGroupComponentContainers.CollectionChanged += HandleComponentsChanged;
  }

  private void UnsubscribeFromCollectionChangedEvents() {
    DeviceGroupComponents.CollectionChanged -= HandleComponentsChanged;
    DeviceGroupComponentContainers.CollectionChanged -= HandleComponentsChanged;
  }

  private void HandleComponentsChanged(object? sender,
    NotifyCollectionChangedEventArgs e) {
    // While UpdateCurrentItem rebuilds components, the update is skipped; it runs once afterwards.
    if (!_suspendIsVisibleUpdate)
      UpdateIsVisible();
  }

  protected abstract void InitializeDeviceGroupComponents();
}
