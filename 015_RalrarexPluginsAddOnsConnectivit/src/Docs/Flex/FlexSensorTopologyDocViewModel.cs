/*
 * Topology diagram document that is shown for flex device pages under a fixed display name. After
 * the base class handles the new item, a model that implements IFlexSensor becomes the active
 * device.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;
using IEventAggregator = Caliburn.Micro.IEventAggregator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex;

public sealed class FlexSensorTopologyDocViewModel : TopologyDiagramViewModel
{
    public FlexSensorTopologyDocViewModel(IDeviceManager deviceManager, ITopologyItemsFactory topologyItemsFactory, 
        IEventAggregator eventAggregator, IConfigurationService configurationService) 
        : base(deviceManager, topologyItemsFactory, eventAggregator, configurationService)
    {
    }

    /// <inheritdoc />
    public override string DisplayName => "Flex Sensor Topology";

    /// <inheritdoc />
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is FlexDevicePage;
    }

    /// <inheritdoc />
    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // For models that are not flex sensors, ActiveDevice is left as the base update set it.
        if (item.ItemModel is IFlexSensor flexSensor)
        {
            ActiveDevice = flexSensor;
        }
    }
}
