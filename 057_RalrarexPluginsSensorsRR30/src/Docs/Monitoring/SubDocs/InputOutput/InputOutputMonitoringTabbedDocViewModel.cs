/*
 * Provides the Input/Output tab of the monitoring view for IO-Link sensors. The tab appears only
 * when the sensor's device model reports a second digital output, and the Output 1 and Output 2
 * documents are then placed under it as sub-tabs.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring.SubDocs.InputOutput;

/// <summary>
/// Holds the IO monitoring documents.
/// </summary>
public sealed class InputOutputMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<RR30DeviceModelBase>, IDependOnItemAndModel
{
    public InputOutputMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
	    : base(deviceModelManager)
    {
	    DisplayName = DocTitles.InputOutput;
    }

    public override int SortingIndex
    {
	    get { return 4; }
    }

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
		if(itemModel is not IIoLinkSensor ioLinkSensor)
		{
			return false;
		}

        if (item is MonitoringTabbedDocViewModel)
        {
            var deviceModel = GetDeviceModelFor(ioLinkSensor);
			// A missing device model gives null, and comparing with true turns that into false, so
			// the tab stays hidden.
			return deviceModel?.HasDigitalOutput2() == true;
        }

        return false;
    }
}
