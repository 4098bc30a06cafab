/*
 * Diagram node for a CANopen device. It shows the node id both as port number and as a prefix on
 * the name. The state dot is fixed green because no state events are watched. It refreshes the
 * name on matching renames and the sensor icon on background brush changes, and Dispose removes
 * both handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class CanOpenDeviceViewModel : TopologyItemViewModel, IChangeTopology
{
    private readonly ICanOpenDevice _canOpenDevice;
    private readonly INameService _nameService;
    private readonly IResourceManager _resourceManager;

    public CanOpenDeviceViewModel(ICoreServices coreServices, ICanOpenDevice device, Func<System.Threading.Tasks.Task> selectItem)
        : base(device, selectItem)
    {
        _canOpenDevice = device;
        _resourceManager = coreServices.ResourceManager ?? throw new ArgumentNullException(nameof(coreServices.ResourceManager));
        _nameService = coreServices.NameService;
        // PortNumber reads the node id only once here. A later change to the configuration reaches
        // only the name, and only on the next matching rename event.
        PortNumber = $"{_canOpenDevice.Configuration.NodeId}";
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");
        StateBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebGreen");
        ImageSource = GenerateImageSource();
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        ConnectionTypeToolTip = "CANopen Device";
        PropertyChanged += CanChannelViewModel_PropertyChanged;
        _nameService.RenameEvent += NameService_RenameEvent;
        SetName();
    }

    public event EventHandler TopologyChanged;
    public override bool ShowImageOnRightSide => true;
    public override bool ShowImageOnLeftSide => false;

    public override string PortDescription => "Channel";
    
    public override void Dispose()
    {
        PropertyChanged -= CanChannelViewModel_PropertyChanged;
        _nameService.RenameEvent -= NameService_RenameEvent;
        base.Dispose();
    }

    private void NameService_RenameEvent(object sender, RenameEventArgs e)
    {
        // Rename events for other items are ignored by comparing the identity's unique id.
        if (e.Id == _canOpenDevice.Identity.UniqueId)
        {
            SetName();
        }
    }

    private void SetName()
    {
        // The name joins the node id and the service name. For example, NodeId 12 and the name
        // Valve give "[12] Valve".
        Name = $"[{_canOpenDevice.Configuration.NodeId}] {_nameService.GetName(_canOpenDevice)}";
    }

    private void CanChannelViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName.Equals(nameof(BackgroundBrush)))
        {
            ImageSource = GenerateImageSource();
        }
    }

    /// <summary>
    /// The image is tinted with the current BackgroundBrush, so the handler above rebuilds it each
    /// time that brush changes.
    /// </summary>
    private ImageSource GenerateImageSource()
    {
        return _resourceManager.GetGeometryImage("GSensor", BackgroundBrush);
    }

    private ImageSource GenerateConnectionSymbol()
    {
        var img = new DrawingImage(new GeometryDrawing
        {
            Geometry = _resourceManager.GetResource<Geometry>("GSensor"),
            Brush = _resourceManager.GetResource<SolidColorBrush>("Brush_White")
        });
        img.Freeze();
        return img;
    }
}
