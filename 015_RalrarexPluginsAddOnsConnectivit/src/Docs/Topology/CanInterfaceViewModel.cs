/*
 * Diagram node for a CAN interface. It shows the name from the name service, a green or red state
 * dot, the connection type as tooltip and an interface icon tinted by the background brush. It
 * follows state changes, renames and background brush changes, and raises TopologyChanged only
 * when the interface goes online or offline. Dispose removes the three subscriptions taken in the
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class CanInterfaceViewModel : TopologyItemViewModel, IChangeTopology
{
    private readonly ICanInterface _interface;
    private readonly INameService _nameService;
    private readonly IResourceManager _resourceManager;

    public CanInterfaceViewModel(ICoreServices coreServices, ICanInterface canInterface, Func<System.Threading.Tasks.Task> selectItem)
        : base(canInterface, selectItem)
    {
        _resourceManager = coreServices.ResourceManager;
        _nameService = coreServices.NameService;
        _interface = canInterface ?? throw new ArgumentNullException(nameof(canInterface));

        PortNumber = null;
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");

        ConnectionTypeToolTip = _interface.ConnectionParameters.ConnectionType.ToString();
        ImageSource = GenerateImageSource();
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        // State and name are first set from current values. The subscriptions below keep them up
        // to date afterwards.
        SetStateBrush(canInterface.State);
        SetName();

        _interface.StateChanged += IoLinkMaster_StateChanged;
        _nameService.RenameEvent += NameService_RenameEvent;

        PropertyChanged += CanInterfaceViewModel_PropertyChanged;
    }

    public event EventHandler TopologyChanged;

    public override void Dispose()
    {
        _interface.StateChanged -= IoLinkMaster_StateChanged;
        _nameService.RenameEvent -= NameService_RenameEvent;
        PropertyChanged -= CanInterfaceViewModel_PropertyChanged;
        base.Dispose();
    }

    private void CanInterfaceViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName.Equals(nameof(BackgroundBrush)))
        {
            ImageSource = GenerateImageSource();
        }
    }

    private void SetStateBrush(DeviceState state)
    {
        // Only Online gives green. Every other state, including intermediate ones, shows red.
        var brushName = state == DeviceState.Online ? "Brush_LorsavoWebGreen" : "Brush_LorsavoWebRed";
        StateBrush = _resourceManager.GetResource<SolidColorBrush>(brushName);
    }

    private void IoLinkMaster_StateChanged(object sender, DeviceStateChangedEventArgs e)
    {
        SetStateBrush(e.NewState);

        // Every transition recolours the dot. Reaching Online or Offline also raises
        // TopologyChanged.
        if (e.NewState is DeviceState.Online or DeviceState.Offline)
        {
            TopologyChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private void NameService_RenameEvent(object sender, RenameEventArgs e)
    {
        // The name service announces renames for all items. Only this interface's unique id
        // triggers a refresh.
        if (e.Id == _interface.Identity.UniqueId)
        {
            SetName();
        }
    }

    private void SetName()
    {
        Name = _nameService.GetName(_interface);
    }

    private ImageSource GenerateImageSource()
    {
        return _resourceManager.GetGeometryImage("GCanInterface", BackgroundBrush);
    }

    /// <summary>
    /// The connection symbol uses the USB geometry in white. It is frozen and built once,
    /// independent of the background brush.
    /// </summary>
    private ImageSource GenerateConnectionSymbol()
    {
        var img = new DrawingImage(new GeometryDrawing
        {
            Brush = _resourceManager.GetResource<SolidColorBrush>("Brush_White"),
            Geometry = _resourceManager.GetResource<Geometry>("GUsb")
        });
        img.Freeze();
        return img;
    }
}
