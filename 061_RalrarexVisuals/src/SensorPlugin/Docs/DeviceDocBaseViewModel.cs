/*
 * Shows one sensor's document: it looks up the sensor's device model through the injected manager,
 * checks that the model is valid for that sensor, and fills DeviceDocComponents with the
 * components a view renders. UpdateCurrentItem drives a sensor change: it stops refresh triggers,
 * disposes the old components, detaches the pending-changes handlers, loads and validates the new
 * model, then lets the subclass build components, adds graphs and sliders to the charts, and
 * starts the content if the document is active. Activation reads chart settings and starts refresh
 * triggers, and deactivation stops them. While pending changes are being written, component
 * refresh stops; afterwards data is reset and refresh restarts. A failed validation clears the
 * components and sets ErrorMessage, which ErrorVisibility follows.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.StateIndicatorBar;
using Ralrarex.Visuals.SensorPlugin.Docs.PendingChanges;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using MoreLinq;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EnumerableExtensions = Caliburn.Micro.EnumerableExtensions;

namespace Ralrarex.Visuals.SensorPlugin.Docs;

public abstract class DeviceDocBaseViewModel<TDeviceModel>(IDeviceModelManager deviceModelManager) :
    DocViewModelBase, INeedBusyIndicator, IDisposable, ICanPreloadDeviceModel
    where TDeviceModel : class, IDeviceModel
{
    protected readonly IDeviceModelManager _deviceModelManager = deviceModelManager;
    /// <summary>
    /// Set only through the init-only PendingChangesViewModelManager property; when it stays null,
    /// no pending-changes view model is fetched and no write handlers are attached.
    /// </summary>
    private readonly IPendingChangesViewModelManager _pendingChangesViewModelManager;
    /// <summary>
    /// Sensor whose model is currently shown, compared by reference in UpdateCurrentItem so that
    /// selecting the same sensor again reloads nothing.
    /// </summary>
    protected ISensor _assignedSensor;

    private string _errorMessage;

    public ObservableCollection<IDeviceDocComponent> DeviceDocComponents { get; } = [];

    public TDeviceModel DeviceModel { get; protected set; }

    public string ErrorMessage
    {
        get => _errorMessage;
        // ErrorVisibility is computed from the field, so every change must also announce it or the
        // view keeps the old visibility.
        protected set
        {
            Set(ref _errorMessage, value);
            NotifyOfPropertyChange(nameof(ErrorVisibility));
        }
    }

    /// <summary>
    /// Follows the error message (kept in no field of a WPF type, so a document's type loads
    /// where WPF does not run: the plugins' installers name their documents).
    /// </summary>
    public Visibility ErrorVisibility => string.IsNullOrEmpty(_errorMessage) ? Visibility.Hidden : Visibility.Visible;

    public PendingChangesViewModel PendingChangesViewModel { get; private set; }

    public IPendingChangesViewModelManager PendingChangesViewModelManager
    {
        init => _pendingChangesViewModelManager = value;
    }

    /// <summary>
    /// Only sets DeviceModel: it leaves the assigned sensor, the components and validation
    /// untouched. It throws when the manager has no model or one of another type, since the as-cast
    /// in GetDeviceModelFor yields null.
    /// </summary>
    public void LoadDeviceModel(ISensor newSensor)
    {
        var loadedModel = GetDeviceModelFor(newSensor);
        if (loadedModel is null)
        {
            throw new NullReferenceException($"No device model found for device [{newSensor.Identity.UniqueId}].");
        }

        DeviceModel = loadedModel;
    }

    /// <summary>
    /// Stops refresh, clears the error and disposes the components; the pending-changes handlers
    /// stay attached.
    /// </summary>
    public virtual void Dispose()
    {
        DeactivateContent();
        DisposeErrorMessage();
        DisposeDeviceDocComponents();
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        /**
        * Don't initialize device model components until it's really necessary (1.
        * device model must be "active", 2. it must be on top of the activity stack).
        * Loading should be only done once for the corresponding selected device/item.
        */
        if (CurrentItem?.ItemModel is not ISensor newSensor)
        {
            return;
        }

        // Repeated updates for the same sensor stop here, so components are built only once per
        // selected sensor.
        if (_assignedSensor == newSensor)
        {
            return;
        }

        // Refresh triggers are stopped before their components are disposed.
        DeactivateContent();

        if (DeviceDocComponents.Any())
        {
            DisposeDeviceDocComponents();
        }

        // Detached before PendingChangesViewModel is replaced, so the old view model's write
        // events can no longer stop or restart the new sensor's components.
        UnsubscribeFromPendingChangesViewModel();

        // Assigned before the model lookup, so if the lookup below throws, a later update for the
        // same sensor returns early at the reference check and does not retry.
        _assignedSensor = newSensor;

        var loadedModel = GetDeviceModelFor(_assignedSensor);
        if (loadedModel == null)
        {
            throw new NullReferenceException($"No device model found for device [{_assignedSensor.Identity.UniqueId}].");
        }

        this.DeviceModel = loadedModel;

        // Don't display anything, if an IODDInfo is not valid
        if (!IsIoddValid())
        {
            // IsIoddValid has already disposed the components and set the error here; no
            // pending-changes view model is fetched and no components are built.
            return;
        }

        DisposeErrorMessage();

        GetPendingChangesViewModel();
        InitializeAndComposeDeviceDocComponents();

        // When inactive, OnActivateAsync starts the content later.
        if (IsActive)
        {
            ActivateContent();
        }
    }

    protected abstract void InitializeDeviceDocComponents();

    /// <summary>
    /// Returns null for identities that are not IO-Link; otherwise the selector is keyed by the
    /// identity, its compatibility id and the chart key.
    /// </summary>
    protected virtual IChartSettingSelector CreateChartSettingSelector(Enum chartKey)
    {
        if (DeviceModel.SensorIdentity is not IoLinkSensorIdentity ioLinkSensorIdentity)
        {
            return null;
        }

        return new ChartSettingSelector(ioLinkSensorIdentity, ioLinkSensorIdentity.CompatibilityId, chartKey);
    }

    /// <summary>
    /// Also returns early when no sensor has been assigned yet, because IsIoddValid then reports
    /// false; on an invalid model the error stays shown and the content is not started.
    /// </summary>
    protected override async Task OnActivateAsync(CancellationToken cancellationToken)
    {
        if (!IsIoddValid())
        {
            return;
        }

        DisposeErrorMessage();
        await base.OnActivateAsync(cancellationToken);
        ActivateContent();
    }

    /// <summary>
    /// The base hook runs first and the refresh triggers are stopped afterwards.
    /// </summary>
    protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
        await base.OnDeactivateAsync(close, cancellationToken);
        DeactivateContent();
    }

    /// <summary>
    /// Hooks called in order by InitializeAndComposeDeviceDocComponents after the subclass has
    /// created its components; they do nothing by default.
    /// </summary>
    protected virtual void AddValueOverTimeGraphsToCharts()
    {
    }

    protected virtual void AddStateOverTimeGraphsToCharts()
    {
    }

    protected virtual void AddChartSlidersToCharts()
    {
    }

    /// <summary>
    /// The add runs through Execute.OnUIThread because the view binds to the collection. The
    /// component is returned so callers can keep a typed reference.
    /// </summary>
    protected T AddDeviceDocComponent<T>(T deviceDocComponent)
        where T : IDeviceDocComponent
    {
        Execute.OnUIThread(() =>
        {
            DeviceDocComponents.Add(deviceDocComponent);
        });
        return deviceDocComponent;
    }

    /// <summary>
    /// Each component is disposed on the calling thread, then the collection is cleared on the UI
    /// thread; ShowWhenAllReadDocBaseViewModel overrides this to drop its pending initialization
    /// first.
    /// </summary>
    protected virtual void DisposeDeviceDocComponents()
    {
        foreach (var uiComponent in DeviceDocComponents)
        {
            uiComponent.Dispose();
        }

        Execute.OnUIThread(() =>
        {
            DeviceDocComponents.Clear();
        });
    }

    /// <summary>
    /// Chart settings are read before refresh starts.
    /// </summary>
    protected virtual void ActivateContent()
    {
        ReadChartSettings();
        StartRefreshTrigger();
    }

    protected virtual void DeactivateContent()
    {
        StopRefreshTrigger();
    }

    /// <summary>
    /// The as-cast turns a model of another type into null, which callers treat as "no model
    /// found".
    /// </summary>
    protected TDeviceModel GetDeviceModelFor(ISensor sensor)
    {
        return _deviceModelManager.GetDeviceModelFor(sensor) as TDeviceModel;
    }

    /// <summary>
    /// Order matters: components must exist before graphs and sliders are added to their charts,
    /// and margins are synced last across every chart present.
    /// </summary>
    protected virtual void InitializeAndComposeDeviceDocComponents()
    {
        InitializeDeviceDocComponents();

        AddValueOverTimeGraphsToCharts();
        AddStateOverTimeGraphsToCharts();
        AddChartSlidersToCharts();
        SyncLeftChartMargins();
    }

    #region Private methods

    private void UnsubscribeFromPendingChangesViewModel()
    {
        PendingChangesViewModel?.Do(x => x.WritePendingChangesStarted -= PendingChangesViewModel_WritePendingChangesStarted);
        PendingChangesViewModel?.Do(x => x.WritePendingChangesFinished -= PendingChangesViewModel_WritePendingChangesFinished);
    }

    private void GetPendingChangesViewModel()
    {
        PendingChangesViewModel = _pendingChangesViewModelManager?.GetForSensor(_assignedSensor);
        PendingChangesViewModel?.Do(x => x.WritePendingChangesStarted += PendingChangesViewModel_WritePendingChangesStarted);
        PendingChangesViewModel?.Do(x => x.WritePendingChangesFinished += PendingChangesViewModel_WritePendingChangesFinished);
        NotifyOfPropertyChange(nameof(PendingChangesViewModel));
    }

    /// <summary>
    /// Pauses every refreshable component while a write of pending changes runs.
    /// </summary>
    private void PendingChangesViewModel_WritePendingChangesStarted(object sender, EventArgs e)
    {
        DeviceDocComponents.OfType<IHaveStartAndStoppableRefreshTrigger>().ForEach(x => x.StopRefreshTrigger());
    }

    private void PendingChangesViewModel_WritePendingChangesFinished(object sender, EventArgs e)
    {
        // Data is reset before refresh restarts, so refreshed components begin from cleared data.
        DeviceDocComponents.OfType<ICanResetData>().ForEach(x => x.ResetData());
        DeviceDocComponents.OfType<IHaveStartAndStoppableRefreshTrigger>().ForEach(x => x.StartRefreshTrigger());
    }

    private void DisposeErrorMessage()
    {
        ErrorMessage = null;
    }

    /// <summary>
    /// Returns false without showing an error when no sensor or model is set; otherwise it asks the
    /// model to validate the sensor and, on failure, shows the returned message.
    /// </summary>
    private bool IsIoddValid()
    {
        if (_assignedSensor == null || DeviceModel == null)
        {
            return false;
        }

        var isSensorValid = DeviceModel.CheckValidation(_assignedSensor, out var errorMessage);
        if (isSensorValid)
        {
            return true;
        }

        DisplayErrorMessage(errorMessage);
        return false;
    }

    private void DisplayErrorMessage(string errorMessage)
    {
        // Components are disposed first, so only the error message remains visible.
        DisposeDeviceDocComponents();
        ErrorMessage = errorMessage;
    }

    private void SyncLeftChartMargins()
    {
        // Collected into an array so that all charts are passed to ChartUtils together for margin
        // syncing.
        var charts = DeviceDocComponents.OfType<IChartViewModel>().ToArray();
        ChartUtils.EnableLeftChartMarginSyncing(charts);
    }

    private void ReadChartSettings()
    {
        DeviceDocComponents.OfType<IChartAreaViewModel>().Apply(chartAreaVm => chartAreaVm.ReadSettings());
    }

    private void StartRefreshTrigger()
    {
        DeviceDocComponents.OfType<IHaveStartAndStoppableRefreshTrigger>().Apply(startableComponent => startableComponent.StartRefreshTrigger());
    }

    private void StopRefreshTrigger()
    {
        DeviceDocComponents.OfType<IHaveStartAndStoppableRefreshTrigger>().Apply(stoppableComponent => stoppableComponent.StopRefreshTrigger());
    }

    #endregion
}
