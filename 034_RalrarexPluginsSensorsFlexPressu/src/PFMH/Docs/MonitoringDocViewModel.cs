using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Docs;

/// <summary>
/// Represents the view model for the Monitoring Document.
/// This class is responsible for managing the state and behavior of the DocPanel containing sensor monitoring interface.
/// </summary>
public class MonitoringDocViewModel : DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) { }

    /// <inheritdoc />
    public override string DisplayName => DocTitles.Monitoring;

    /// <inheritdoc />
    public override int SortingIndex => 0;

    /// <inheritdoc />
    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        // Blocks direct device access for as long as this view is attached; a null instance is
        // skipped.
        instance?.RestrictDeviceAccess(true);
    }

    /// <inheritdoc />
    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        // Lifts the block set in Attach, so each Attach needs a matching Detach on the same
        // instance; null is skipped.
        instance?.RestrictDeviceAccess(false);
    }
}
