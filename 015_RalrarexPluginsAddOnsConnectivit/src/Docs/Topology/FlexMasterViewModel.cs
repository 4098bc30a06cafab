/*
 * Presents a Flex master in the topology view and keeps its name, status colour and topology in
 * step with the device and the naming service. The constructor fills each display property once,
 * from the connection parameters, the identity and the current state. It then subscribes to the
 * master's state and sub-device events and to renames, and Dispose removes the same three
 * handlers. State changes recolour the status brush, while sub-device changes or reaching Online
 * raise TopologyChanged for listeners. Rename events are filtered by unique id, so only this
 * master's name is refreshed.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Extensions;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class FlexMasterViewModel : TopologyItemViewModel, IChangeTopology
{
    private readonly IFlexMaster _flexMaster;
    private readonly INameService _nameService;
    private readonly IResourceManager _resourceManager;

    public FlexMasterViewModel(Common.Interfaces.ICoreServices coreServices, IFlexMaster flexMaster,
        Func<System.Threading.Tasks.Task?> selectItem)
        : base(flexMaster, selectItem)
    {
        _resourceManager = coreServices.ResourceManager;
        _nameService = coreServices.NameService;

        // A null master is rejected here, although the base constructor has already received it.
        _flexMaster = flexMaster ?? throw new ArgumentNullException(nameof(flexMaster));

        PortNumber = null;
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");
        ConnectionTypeToolTip = _flexMaster.ConnectionParameters.ConnectionType.ToString();
        // The image is built once here and, unlike in the sensor view models, is not rebuilt when
        // BackgroundBrush changes.
        ImageSource = GenerateImageSource();
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        SetAdditionalConnectionInfo();
        // Seeds the status colour from the master's current state, since the handler subscribed
        // below reacts only to later changes.
        SetStateBrush(flexMaster.State);
        SetName();

        _flexMaster.StateChanged += FlexMasterStateChanged;
        _flexMaster.SubDevicesChanged += FlexMaster_SubDevicesChanged;
        _nameService.RenameEvent += NameService_RenameEvent;
    }

    public event EventHandler TopologyChanged;

    /// <summary>
    /// Unsubscribes from the master and the name service so those sources no longer hold a
    /// reference to this view model or call it after disposal.
    /// </summary>
    public override void Dispose()
    {
        _flexMaster.StateChanged -= FlexMasterStateChanged;
        _flexMaster.SubDevicesChanged -= FlexMaster_SubDevicesChanged;
        _nameService.RenameEvent -= NameService_RenameEvent;
        base.Dispose();
    }

    private void FlexMaster_SubDevicesChanged(object sender, EventArgs e)
    {
        TopologyChanged?.Invoke(this, EventArgs.Empty);
    }

    private void SetAdditionalConnectionInfo()
    {
        // Only USB COM-port connections add extra info, namely the port name. For other connection
        // types, AdditionalConnectionInfo is not set here.
        if (_flexMaster.ConnectionParameters is UsbComPortParameters parameters)
        {
            AdditionalConnectionInfo = parameters.ComPort;
        }
    }

    private void SetStateBrush(DeviceState state)
    {
        // Only Online maps to green; every other state shows red.
        var brushId = state == DeviceState.Online ? "Brush_LorsavoWebGreen" : "Brush_LorsavoWebRed";
        StateBrush = _resourceManager.GetResource<SolidColorBrush>(brushId);
    }

    private void FlexMasterStateChanged(object sender, DeviceStateChangedEventArgs e)
    {
        SetStateBrush(e.NewState);

        // Topology listeners are notified on the change to Online, not when the master goes
        // offline.
        if (DeviceState.Online == e.NewState)
        {
            TopologyChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private void NameService_RenameEvent(object sender, RenameEventArgs e)
    {
        // Rename events can carry any device's id, so events for other ids are ignored.
        if (e.Id == _flexMaster.Identity.UniqueId)
        {
            SetName();
        }
    }

    private void SetName()
    {
        Name = _nameService.GetName(_flexMaster);
    }

    private ImageSource GenerateImageSource()
    {
        // The cast gives null for identities that are not FlexMasterIdentity, and the empty check
        // below then routes them to the fallback icon.
        var imagePath = (_flexMaster.Identity as FlexMasterIdentity)?.MasterInfo.ImageResourceUri;
        if (!string.IsNullOrEmpty(imagePath))
        {
            var imageSource = new Common.Resources.IconSource { UriSource = new Uri(imagePath) };
            var result = imageSource.GetImageSource();
            if (result != null)
            {
                return result;
            }
        }

        // Fallback used when there is no image URI or the icon source yields no image: a geometry
        // icon drawn with the current BackgroundBrush.
        return _resourceManager.GetGeometryImage("Icon_FlexMaster", BackgroundBrush);
    }

    private ImageSource GenerateConnectionSymbol()
    {
        var drawing = new GeometryDrawing { Brush = _resourceManager.GetResource<SolidColorBrush>("Brush_White") };
        // Maps each known connection type to a white glyph. Unknown gets the GTrash geometry, and
        // any value outside these four cases throws.
        switch (_flexMaster.ConnectionParameters.ConnectionType)
        {
            case ConnectionType.Unknown:
                drawing.Geometry = _resourceManager.GetResource<Geometry>("GTrash");
                break;

            case ConnectionType.Ethernet:
                drawing.Geometry = _resourceManager.GetResource<Geometry>("GEthernet");
                break;

            case ConnectionType.Usb:
                drawing.Geometry = _resourceManager.GetResource<Geometry>("GUsb");
                break;

            case ConnectionType.Wifi:
                drawing.Geometry = _resourceManager.GetResource<Geometry>("GWifi");
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }

        var result = new DrawingImage(drawing);
        // Freezing makes the drawing immutable, which WPF requires before it can be shared across
        // threads and which spares it change tracking.
        result.Freeze();
        return result;
    }
}
