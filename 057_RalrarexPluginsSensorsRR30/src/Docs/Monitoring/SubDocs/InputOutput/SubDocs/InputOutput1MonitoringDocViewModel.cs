/*
 * Provides the Output 1 monitoring document for IO-Link sensors, placed either directly in the
 * monitoring tab or under the Input/Output tab. The association check picks the placement and also
 * sets the title as a side effect, so DisplayName reflects the last check made. While the document
 * is in a group, attached members get a device access restriction, which is lifted again on
 * detach.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring.SubDocs.InputOutput.SubDocs;

public sealed class InputOutput1MonitoringDocViewModel : InputOutput1DocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>, IDependOnItemAndModel
{
    public InputOutput1MonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
	    IsMonitoringDoc = true;
    }

    public override int SortingIndex
    {
	    get{ return 4; }
    }

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
		if(itemModel is not IIoLinkSensor sensor)
		{
			return false;
		}

        if (item is MonitoringTabbedDocViewModel)
        {
			var deviceModel = GetDeviceModelFor(sensor);
			// Comparing with false makes a null device model count as not single-output: the title
			// becomes Output 1 and the document is kept out of the monitoring tab.
			bool hasOnlyOutput1 = deviceModel?.HasDigitalOutput2() == false;
			// If we have only one output, us this as the only IO doc, otherwise as subdoc of IO doc
			DisplayName = hasOnlyOutput1 ? DocTitles.InputOutput : DocTitles.Output1;
			return hasOnlyOutput1;
        }
		else if (item is InputOutputMonitoringTabbedDocViewModel)
		{
			DisplayName = DocTitles.Output1;
			return true;
		}
		return false;
    }

    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(false);
    }
}
