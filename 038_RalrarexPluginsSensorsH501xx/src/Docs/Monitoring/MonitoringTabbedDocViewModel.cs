/*
 * Tabbed monitoring doc on the device page; the four monitoring sub-docs link to it through their
 * IsAssociatedWithItem checks. Its sort index is 0, against 1 for parametrization and 3 for
 * diagnosis.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Parameters;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Monitoring;

public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<H501xxDeviceModelBase>
{
    #region Ctor
    public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.Monitoring;
    }
    #endregion Ctor

    #region Properties
    public override int SortingIndex => 0;
    #endregion Properties

    #region Methods
    /// <summary>
    /// Matches only DevicePage items.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is Pages.DevicePage;

    #endregion Methods
}
