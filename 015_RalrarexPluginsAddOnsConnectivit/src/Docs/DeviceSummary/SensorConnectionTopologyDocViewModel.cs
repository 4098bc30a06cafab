/*
 * Specializes the topology diagram for sensor information pages. It reports association only with
 * a SensorInfoPage. After the base class processes a new current item, it makes that item's model
 * the active device when the model is an IO-Link sensor.
 */
using System.Reactive;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceSummary
{
    public sealed class SensorConnectionTopologyDocViewModel : TopologyDiagramViewModel
    {
        public SensorConnectionTopologyDocViewModel(IDeviceManager deviceManager, ITopologyItemsFactory topologyItemsFactory,
            IEventAggregator eventAggregator, IConfigurationService configurationService)
            : base(deviceManager, topologyItemsFactory, eventAggregator, configurationService)
        {
        }

        public override string DisplayName => "Sensor Connection Topology";

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is SensorInfoPage;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Other model types leave ActiveDevice as it stood after the base update.
            if (item.ItemModel is IIoLinkSensor sensor)
            {
                ActiveDevice = sensor;
            }
        }
    }
}
