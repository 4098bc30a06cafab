/*
 * Diagram node for a CAN channel. It takes its label from the channel identity's name and, when
 * the identity is a CanChannelIdentity, takes its index as the port number. It listens to both the
 * CANopen and J1939 device managers and raises TopologyChanged when either reports a change on
 * this channel. Its network icon is rebuilt whenever BackgroundBrush changes, and Dispose detaches
 * all three handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using Ralrarex.Common.J1939.Device.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class CanChannelViewModel : TopologyItemViewModel, IChangeTopology
{
    private readonly ICanOpenDeviceManager _canOpenDeviceManager;
    private readonly ICanChannel _channel;
    private readonly IJ1939DeviceManager _j1939DeviceManager;
    private readonly IResourceManager _resourceManager;

    public CanChannelViewModel(IResourceManager resourceManager, ICanChannel channel, Func<System.Threading.Tasks.Task> selectItem,
        ICanOpenDeviceManager canOpenDeviceManager, IJ1939DeviceManager j1939DeviceManager)
        : base(channel, selectItem)
    {
        _resourceManager = resourceManager ?? throw new ArgumentNullException(nameof(resourceManager));
        _canOpenDeviceManager = canOpenDeviceManager;
        // These subscriptions keep the managers holding this node until Dispose removes them.
        _canOpenDeviceManager.DevicesChanged += CanOpenDeviceManager_DevicesChanged;

        _j1939DeviceManager = j1939DeviceManager;
        _j1939DeviceManager.DevicesChanged += J1939DeviceManagerOnDevicesChanged;
        _channel = channel;
        Name = ((IDevice) channel).Identity.Name;
        // Without a CanChannelIdentity, this constructor leaves PortNumber untouched.
        if (((IDevice) channel).Identity is CanChannelIdentity cci)
            PortNumber = $"{cci.Index}";
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");
        // The connection symbol has a fixed white fill and is built once. Only ImageSource follows
        // the background brush.
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        ConnectionTypeToolTip = "CAN Channel";
        // This constructor never sets ImageSource itself. Within this class it is produced only by
        // the handler, when BackgroundBrush reports a change.
        PropertyChanged += CanChannelViewModel_PropertyChanged;
    }

    public event EventHandler TopologyChanged;

    public override bool ShowImageOnLeftSide => false;

    public override string PortDescription => "Channel";
    
    public override void Dispose()
    {
        PropertyChanged -= CanChannelViewModel_PropertyChanged;
        _canOpenDeviceManager.DevicesChanged -= CanOpenDeviceManager_DevicesChanged;
        _j1939DeviceManager.DevicesChanged -= J1939DeviceManagerOnDevicesChanged;
        base.Dispose();
    }
    
    private void J1939DeviceManagerOnDevicesChanged(object sender, J1939DeviceChangedEventArgs e)
    {
        InvokeTopologyChanged(e.CanChannel);
    }

    private void CanOpenDeviceManager_DevicesChanged(object sender, CanOpenDeviceChangedEventArgs e)
    {
        InvokeTopologyChanged(e.CanChannel);
    }

    private void InvokeTopologyChanged(ICanChannel canChannel)
    {
        // Both managers report changes for every channel. Events for other channels are filtered
        // out here, and since both sides are typed as the interface, == compares references.
        if (canChannel == _channel)
        {
            TopologyChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private void CanChannelViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only background brush changes matter here. The icon is redrawn in the new colour.
        if (e.PropertyName.Equals(nameof(BackgroundBrush)))
        {
            ImageSource = GenerateImageSource();
        }
    }


    private ImageSource GenerateImageSource()
    {
        return _resourceManager.GetGeometryImage("GNetwork", BackgroundBrush);
    }

    private ImageSource GenerateConnectionSymbol()
    {
        var img = new DrawingImage(new GeometryDrawing
        {
            Geometry = _resourceManager.GetResource<Geometry>("GNetwork"),
            Brush = _resourceManager.GetResource<SolidColorBrush>("Brush_White")
        });
        // Freezing makes the drawing read-only, which lets WPF share it across threads and skip
        // change tracking.
        img.Freeze();
        return img;
    }
}
