/*
 * Monitoring view of digital output 1 that decides both its parent and its title. For devices
 * without a second output, it sits directly under the monitoring doc and takes the title of the
 * whole Input/Output view. Otherwise it goes under the Input/Output tab as Output 1. While
 * attached to a group member, it restricts that member's device access and lifts the restriction
 * on detach.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring.SubDocs.InputOutput.SubDocs;

public sealed class InputOutput1MonitoringDocViewModel : InputOutput1DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>, IDependOnItemAndModel
{
    public InputOutput1MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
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

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (itemModel is not IIoLinkSensor ioLinkSensor) return false;

        if (item is MonitoringTabbedDocViewModel)
        {
            // Comparing with false means a missing device model takes the else branch, so this doc
            // is not placed directly under the monitoring doc in that case.
            if (GetDeviceModelFor(ioLinkSensor)?.HasDigitalOutput2() == false)
            {
                // The title is set as a side effect of the association check, so it reflects
                // whichever parent last matched.
                DisplayName = DocTitles.InputOutput;

                return true;
            }
            else
            {
                return false;
            }
        }
        else if (item is InputOutputMonitoringTabbedDocViewModel)
        {
            DisplayName = DocTitles.Output1;

            return true;
        }

        return false;
    }
}
