/*
 * Monitoring view of digital output 2 that associates only with the Input/Output tab. That tab
 * joins only when the device has a second output, so this view appears only for such devices.
 * Attach turns device access restriction on for the group member, and Detach turns it off.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring.SubDocs.InputOutput.SubDocs;

public sealed class InputOutput2MonitoringDocViewModel : InputOutput2DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    public InputOutput2MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
        IsMonitoringDoc = true;
    }

    public void Attach(IHaveDeviceAccessRestriction? instance)
    {
        if (instance is not null)
        {
            instance.RestrictDeviceAccess(isRestricted: true);
        }
    }

    public void Detach(IHaveDeviceAccessRestriction? instance)
    {
        if (instance is not null)
        {
            instance.RestrictDeviceAccess(isRestricted: false);
        }
    }

    /// <summary>
    /// Overrides the item-only check, so the sensor model is not consulted here, and the title is
    /// set each time the tab matches.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        if (item is InputOutputMonitoringTabbedDocViewModel)
        {
            DisplayName = DocTitles.Output2;

            return true;
        }

        return false;
    }
}
