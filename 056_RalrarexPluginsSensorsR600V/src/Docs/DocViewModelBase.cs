using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.R600V.Docs;

/// <summary>
/// Base class for all <see cref="IDeviceDoc"/> used in this plugin.
/// Inhering classes must have a one to one mapping between <see cref="IDeviceDocViewModel{R600VDeviceModelBase}"/> and the .xaml file of the view.
/// If this is not the case, register an alternative View for the specific <see cref="IDeviceDocViewModel{R600VDeviceModelBase}"/> in AutofacModuleRegistration.cs.
/// </summary>
public abstract class DocViewModelBase : DeviceDocBaseViewModel<R600VDeviceModelBase>
{
    /// <inheritdoc />
    protected DocViewModelBase(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

    /// <summary>
    /// True if the <see cref="DocViewModelBase"/> is in monitoring mode.
    /// False if the <see cref="DocViewModelBase"/> is in parametrization mode.
    /// </summary>
    protected virtual bool IsMonitoring => false;

    /// <inheritdoc />
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;

    /// <summary>
    /// Initializes all <see cref="IDeviceDocComponent"/> (e.g. <see cref="DeviceDocComponentContainerBaseViewModel"/> or <see cref="DeviceDocComponentBaseViewModel"/>) and adds them to <see cref="DocComponentsContainer"/>.
    /// Do not-do any heavy-lifting in the constructor.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    { }

    /// <summary>
    /// Adds <see cref="ValueOverTimeGraphsViewModel"/> to the <see cref="ValueOverTimeChartsContainer"/>.
    /// </summary>
    protected override void AddValueOverTimeGraphsToCharts()
    { }
}
