/*
 * Monitoring doc for output 1 that chooses its parent by the device's output count, and renames
 * itself as a side effect of the association check. Without a second output it sits directly under
 * Monitoring titled Input/Output. With one it sits under the Input/Output tab titled Output 1.
 */
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs.InputOutput.SubDocs;

public sealed class InputOutput1MonitoringDocViewModel
    : InputOutput1DocViewModelBase,
        IGroupAware<IHaveDeviceAccessRestriction>, IDependOnItemAndModel
{
    public InputOutput1MonitoringDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) =>
        IsMonitoringDoc = true;

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (itemModel is not IIoLinkSensor ioLinkSensor)
        {
            return false;
        }

        if (item is MonitoringTabbedDocViewModel)
        {
            // Uses == false, not != true. An unknown (null) device model therefore attaches under
            // neither parent here.
            if (GetDeviceModelFor(ioLinkSensor)?.HasDigitalOutput2() == false)
            {
                // DisplayName is changed during the association check, so the title depends on
                // which parent matched last.
                DisplayName = DocTitles.InputOutput;
                return true;
            }

            return false;
        }

        // No model check is needed here because that tab only associates when HasDigitalOutput2 is
        // true.
        if (item is InputOutputMonitoringTabbedDocViewModel)
        {
            DisplayName = DocTitles.Output1;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Restricts device access while this doc is grouped; a null instance is ignored.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction instance)
        => instance?.RestrictDeviceAccess(true);

    public void Detach(IHaveDeviceAccessRestriction instance)
        => instance?.RestrictDeviceAccess(false);
}
