/*
 * Builds the topology tile for an IO-Link master. The constructor reads the master's connection
 * parameters, master info and current state once, and from them fills the brushes, icon,
 * connection glyph, tooltip, extra connection text and name. It then subscribes to the master's
 * state changes and to the name service's rename event. A state change recolours the state brush,
 * and coming online also raises TopologyChanged. A rename whose id matches the master refreshes
 * Name, and Dispose removes both subscriptions before the base disposal.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class MasterViewModel : TopologyItemViewModel, IChangeTopology
{
    private readonly Common.Devices.IoLink.IIoLinkMaster _ioLinkMaster;
    private readonly INameService _nameService;

    private readonly IResourceManager _resourceManager;

    /// <summary>
    /// The active and inactive brushes are assigned before GenerateImageSource because that method
    /// tints the fallback icon with BackgroundBrush as it is at that moment; later brush changes do
    /// not redraw it. coreServices is dereferenced without a null check.
    /// </summary>
    public MasterViewModel(ICoreServices coreServices, Common.Devices.IoLink.IIoLinkMaster ioLinkMaster, Func<Task> selectItem) : base(ioLinkMaster, selectItem)
    {
        _resourceManager = coreServices.ResourceManager;
        _nameService = coreServices.NameService;
        _ioLinkMaster = ioLinkMaster ?? throw new ArgumentNullException(nameof(ioLinkMaster));
        PortNumber = null;
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");
        // The tooltip is the enum member's name, e.g. ConnectionType.Ethernet gives "Ethernet".
        ConnectionTypeToolTip = _ioLinkMaster.ConnectionParameters.ConnectionType.ToString();
        ImageSource = GenerateImageSource();
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        SetAdditionalConnectionInfo();
        // The cast to IConnectable exposes State, so the initial colour matches the state the
        // master already has when the tile is built.
        SetStateBrush(((IConnectable)ioLinkMaster).State);
        SetName();
        ((IConnectable)_ioLinkMaster).StateChanged += IoLinkMaster_StateChanged;
        // The name service holds this handler until Dispose runs, so an undisposed tile keeps
        // receiving renames.
        _nameService.RenameEvent += NameService_RenameEvent;
    }

    public event EventHandler? TopologyChanged;

    /// <summary>
    /// Both unsubscriptions use the same handler instances added in the constructor, so they must
    /// stay paired with those += lines.
    /// </summary>
    public override void Dispose()
    {
        ((IConnectable)_ioLinkMaster).StateChanged -= IoLinkMaster_StateChanged;
        _nameService.RenameEvent -= NameService_RenameEvent;
        base.Dispose();
    }

    /// <summary>
    /// USB parameters contribute their COM port and IP parameters their IP address. Any other
    /// parameter type leaves AdditionalConnectionInfo untouched.
    /// </summary>
    private void SetAdditionalConnectionInfo()
    {
        switch (_ioLinkMaster.ConnectionParameters)
        {
            case UsbComPortParameters usbParas:
                AdditionalConnectionInfo = usbParas.ComPort;
                break;
            case IpAddressConnectionParameters ethernetParas:
                AdditionalConnectionInfo = ethernetParas.IpAddress;
                break;
            default: break;
        }
    }

    /// <summary>
    /// Only DeviceState.Online maps to green; every other state, offline or intermediate, shows
    /// red.
    /// </summary>
    private void SetStateBrush(DeviceState state)
    {
        var brushKeyName = state == DeviceState.Online ? "Brush_LorsavoWebGreen" : "Brush_LorsavoWebRed";
        StateBrush = _resourceManager.GetResource<SolidColorBrush>(brushKeyName);
    }

    #region Event handler

    /// <summary>
    /// Only a transition to Online raises TopologyChanged. Going offline only recolours the tile.
    /// </summary>
    private void IoLinkMaster_StateChanged(object? sender, DeviceStateChangedEventArgs e)
    {
        SetStateBrush(e.NewState);
        if (e.NewState == DeviceState.Online)
        {
            TopologyChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// RenameEvent fires for every renamed item, so the unique id filter keeps other devices'
    /// renames from overwriting this name.
    /// </summary>
    private void NameService_RenameEvent(object? sender, RenameEventArgs e)
    {
        if (e.Id == _ioLinkMaster.Identity.UniqueId)
        {
            SetName();
        }
    }

    #endregion

    private void SetName()
    {
        Name = _nameService.GetName(_ioLinkMaster);
    }

    /// <summary>
    /// Prefers the icon named by the master info's URI. If the URI is empty or the icon yields
    /// null, the "GIoLinkMaster" geometry is used instead. A non-empty malformed URI makes new Uri
    /// throw, failing construction.
    /// </summary>
    private ImageSource GenerateImageSource()
    {
        if (!string.IsNullOrEmpty(_ioLinkMaster.MasterInfo.ImageResourceUri))
        {
            var iconSource = new IconSource {UriSource = new Uri(_ioLinkMaster.MasterInfo.ImageResourceUri)};
            ImageSource? portIcon = iconSource.GetImageSource();
            if (portIcon != null)
            {
                return portIcon;
            }
        }

        return _resourceManager.GetGeometryImage("GIoLinkMaster", BackgroundBrush);
    }

    /// <summary>
    /// Picks a white glyph per connection type, with Unknown drawn as "GTrash". A value outside the
    /// four listed members throws ArgumentOutOfRangeException, which aborts the constructor.
    /// Freezing makes the image read-only and usable across threads.
    /// </summary>
    private ImageSource GenerateConnectionSymbol()
    {
        var geometryDrawing = new GeometryDrawing
        {
            Brush = _resourceManager.GetResource<SolidColorBrush>("Brush_White")
        };
        switch (_ioLinkMaster.ConnectionParameters.ConnectionType)
        {
            case Common.PluginInterfaces.IoLinkMaster.ConnectionType.Unknown:
                geometryDrawing.Geometry = _resourceManager.GetResource<Geometry>("GTrash");
                break;
            case Common.PluginInterfaces.IoLinkMaster.ConnectionType.Ethernet:
                geometryDrawing.Geometry = _resourceManager.GetResource<Geometry>("GEthernet");
                break;
            case Common.PluginInterfaces.IoLinkMaster.ConnectionType.Usb:
                geometryDrawing.Geometry = _resourceManager.GetResource<Geometry>("GUsb");
                break;
            case Common.PluginInterfaces.IoLinkMaster.ConnectionType.Wifi:
                geometryDrawing.Geometry = _resourceManager.GetResource<Geometry>("GWifi");
                break;
            default: throw new ArgumentOutOfRangeException();
        }

        var drawingImage = new DrawingImage(geometryDrawing);
        drawingImage.Freeze();
        return drawingImage;
    }
}
