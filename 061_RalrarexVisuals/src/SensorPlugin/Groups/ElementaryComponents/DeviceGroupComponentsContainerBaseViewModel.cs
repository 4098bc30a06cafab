/*
 * Holds a list of child screens for a device group and passes container-level actions on to them.
 * Activation, deactivation, device event connection, access restriction, the notification service
 * and disposal each loop over DeviceGroupComponents, filtered by the interface each action needs.
 * Its own IsVisible combines a stored flag with whether any child is visible. That flag is set
 * from an optional visibility condition, or from the read-only rule for groups that hold only
 * buttons. While the container is active, each child's IsVisible change is raised again as its
 * own. Components should come in through AddComponent so they get this container as parent and the
 * current notification service.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public abstract class DeviceGroupComponentsContainerBaseViewModel :
    Screen, IDeviceGroupComponentsContainerViewModel, IDeviceModelEventConnectable, IDisposable,
    IHaveDeviceAccessRestriction, IHaveDynamicVisibility, IHaveVisibility, INeedNotificationService
{
    /// <summary>
    /// Stored so UpdateVisibilityRegardingReadOnlyOption can still apply the restriction when the
    /// visibility condition changes later.
    /// </summary>
    private bool _isDeviceAccessRestricted;
    /// <summary>
    /// Only the container's own flag; the IsVisible getter also requires visible content.
    /// </summary>
    private bool _isVisible = true;
    /// <summary>
    /// Kept so components added later through AddComponent get the same service; it is null until
    /// SetNotificationService is called.
    /// </summary>
    private INotificationService _notificationService;
    private IVisibilityCondition _visibilityCondition;

    public ObservableCollection<IScreen> DeviceGroupComponents { get; } = new ObservableCollection<IScreen>();

    /// <param name="isRestricted"> Whether access should be restricted. </param>
    /// <summary>
    /// Restrict access to device for the components
    /// </summary>
    public void RestrictDeviceAccess(bool isRestricted)
    {
        // Children get the restriction first; only then is the container's own visibility
        // recomputed.
        foreach (var component in DeviceGroupComponents.OfType<IHaveDeviceAccessRestriction>())
            component.RestrictDeviceAccess(isRestricted);

        // In the case that some components were set to be visible by 'IsReadOnly=true' (for 'IsVisible' there is
        // 'IHaveVisibility'), we have to update its visibility if restriction is lifted to leave them hidden.
        _isDeviceAccessRestricted = isRestricted;
        UpdateVisibilityRegardingReadOnlyOption();
    }

    /// <summary>
    /// Virtual: the grid subclass overrides this to throw and registers components through AddRow
    /// instead.
    /// </summary>
    public virtual T AddComponent<T>(T component) where T : IScreen
    {
        DeviceGroupComponents.Add(component);
        // Only a Caliburn Screen has a settable Parent; other IScreen implementations are added
        // without one.
        if (component is Screen screen)
            screen.Parent = this;
        (component as INeedNotificationService)?.SetNotificationService(_notificationService);
        return component;
    }


    /// <inheritdoc />
    /// <remarks>
    /// If 'DeviceGroupComponents' is changed during element activation, the new one(s) will be activated only - neither
    /// activated second time nor deactivated.
    /// </remarks>
    protected override async Task OnActivateAsync(CancellationToken cancellationToken)
    {
        await base.OnActivateAsync(cancellationToken);
        foreach (var component in DeviceGroupComponents)
        {
            // In Caliburn.Micro, IScreen includes IActivate, so the cast succeeds. Children are
            // activated one after another, each awaited before the next.
            await ((IActivate)component).ActivateAsync(cancellationToken);
            // Child visibility changes are forwarded only between activation and deactivation,
            // because the handler is detached again in OnDeactivateAsync.
            component.PropertyChanged += Component_PropertyChanged;
        }
    }

    /// <inheritdoc />
    /// <remarks>
    /// If 'DeviceGroupComponents' is changed during element deactivation, the new one(s) will be neither activated nor
    /// deactivated.
    /// </remarks>
    protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
        await base.OnDeactivateAsync(close, cancellationToken);
        foreach (var component in DeviceGroupComponents)
        {
            await ((IDeactivate)component).DeactivateAsync(close, cancellationToken);
            component.PropertyChanged -= Component_PropertyChanged;
        }
    }

    /// <summary>
    /// The container's IsVisible depends on its children's visibility, so a child's IsVisible
    /// change is raised again here. A null property name is ignored rather than treated as "all
    /// properties changed".
    /// </summary>
    private void Component_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == null)
            return;
        if (!e.PropertyName.Equals(nameof(IsVisible)))
            return;
        NotifyOfPropertyChange(nameof(IsVisible));
    }

    #region IDeviceModelEventConnectable implementation

    public void ConnectDeviceModelEvents()
    {
        foreach (var component in DeviceGroupComponents.OfType<IDeviceModelEventConnectable>())
            component.ConnectDeviceModelEvents();
    }

    public void DisconnectDeviceModelEvents()
    {
        foreach (var component in DeviceGroupComponents.OfType<IDeviceModelEventConnectable>())
            component.DisconnectDeviceModelEvents();
    }

    public virtual void Dispose()
    {
        // Device events are disconnected before the children are disposed, so no device event
        // reaches a disposed child.
        DisconnectDeviceModelEvents();
        if (_visibilityCondition != null)
            _visibilityCondition.VisibilityChanged -= VisibilityCondition_VisibilityChanged;
        foreach (var component in DeviceGroupComponents.OfType<INotifyPropertyChanged>())
            component.PropertyChanged -= Component_PropertyChanged;
        foreach (var component in DeviceGroupComponents.OfType<IDisposable>())
            component.Dispose();
    }

    #endregion

    #region Visibility

    public bool IsVisible
    {
        // Example: with _isVisible true, DisplayName "Pressure" and every child hidden, this is
        // false; with an empty DisplayName it is true whatever the children show.
        get => _isVisible && HasVisibleContent;
        set => Set(ref _isVisible, value);
    }

    /// <summary>
    /// Children that do not implement IHaveVisibility count as not visible.
    /// </summary>
    private bool HasVisibleContent =>
        DeviceGroupComponents.Any(x => x is IHaveVisibility { IsVisible: true }) || DisplayName.IsNullOrEmpty();

    /// <summary>
    /// Gets or sets the visibility condition used to determine visibility.
    /// </summary>
    public IVisibilityCondition VisibilityCondition
    {
        get => _visibilityCondition;
        set
        {
            // Null is ignored, so a condition cannot be cleared once set. The same instance is
            // ignored too, which avoids subscribing its handler twice.
            if (ReferenceEquals(_visibilityCondition, value) || value == null)
                return;
            if (_visibilityCondition != null)
                _visibilityCondition.VisibilityChanged -= VisibilityCondition_VisibilityChanged;
            _visibilityCondition = value;
            // The current result is applied before subscribing, so the container starts in step
            // with the condition.
            IsVisible = _visibilityCondition.IsFulfilled;
            _visibilityCondition.VisibilityChanged += VisibilityCondition_VisibilityChanged;
        }
    }

    private void VisibilityCondition_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
    {
        IsVisible = _visibilityCondition.IsFulfilled;
        UpdateVisibilityRegardingReadOnlyOption();
    }

    private void UpdateVisibilityRegardingReadOnlyOption()
    {
        // Applies only when every child is a DeviceGroupButtonViewModel, and All is also true for
        // an empty list. Example: restricted gives false; unrestricted with no condition gives
        // true.
        if (DeviceGroupComponents.All(component => component is DeviceGroupButtonViewModel))
        {
            var isReadOnly = _isDeviceAccessRestricted;
            IsVisible = !isReadOnly && (_visibilityCondition == null || _visibilityCondition.IsFulfilled);
        }
    }

    #endregion

    #region INeedNotificationService implementation

    public void SetNotificationService(INotificationService notificationService)
    {
        // Stored for components added later; existing ones receive it immediately below.
        _notificationService = notificationService;
        DeviceGroupComponents.OfType<INeedNotificationService>()
                             .ForEach(x => x.SetNotificationService(_notificationService));
    }

    #endregion
}
