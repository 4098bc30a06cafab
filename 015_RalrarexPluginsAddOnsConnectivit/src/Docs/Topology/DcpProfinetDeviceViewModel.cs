/*
 * Diagram node for a DCP Profinet device. It shows the name from the name service and the
 * connection type as tooltip. It shows the IP address as extra information when the connection
 * parameters are Profinet ones, and a green or red dot taken from the state at construction. After
 * construction only renames are followed, and Dispose removes that handler.
 */
using System;
using System.Windows.Media;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;
using Ralrarex.Common.Devices.Profinet;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class DcpProfinetDeviceViewModel : TopologyItemViewModel, IChangeTopology
{
    private readonly INameService _nameService;
    private readonly IDcpProfinetDevice _profinetDevice;
    private readonly IResourceManager _resourceManager;

    public DcpProfinetDeviceViewModel(ICoreServices coreServices, IDcpProfinetDevice profinetDevice, Func<System.Threading.Tasks.Task> selectItem)
        : base(profinetDevice, selectItem)
    {
        _resourceManager = coreServices.ResourceManager;
        _nameService = coreServices.NameService;
        _profinetDevice = profinetDevice ?? throw new ArgumentNullException(nameof(profinetDevice));

        PortNumber = null;
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");

        ConnectionTypeToolTip = _profinetDevice.ConnectionParameters.ConnectionType.ToString();
        ImageSource = GenerateImageSource();
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        SetAdditionalConnectionInfo();
        // The state brush is set once here. No state event is subscribed, so the dot keeps the
        // colour it had at construction.
        SetStateBrush(profinetDevice.State);
        SetName();

        _nameService.RenameEvent += NameService_RenameEvent;
    }

    public event EventHandler TopologyChanged;
    
    public override void Dispose()
    {
        _nameService.RenameEvent -= NameService_RenameEvent;
        base.Dispose();
    }

    private void SetAdditionalConnectionInfo()
    {
        // Other connection parameter types leave AdditionalConnectionInfo unchanged.
        if (_profinetDevice.ConnectionParameters is ProfinetDeviceConnectionParameters connectionParameters)
        {
            AdditionalConnectionInfo = connectionParameters.IpAddress;
        }
    }

    private void SetStateBrush(DeviceState state)
    {
        // Only Online gives green. Every other state shows red.
        var brushName = state == DeviceState.Online ? "Brush_LorsavoWebGreen" : "Brush_LorsavoWebRed";
        StateBrush = _resourceManager.GetResource<SolidColorBrush>(brushName);
    }

    private void NameService_RenameEvent(object sender, RenameEventArgs e)
    {
        // Only renames that carry this device's unique id refresh the name.
        if (e.Id == _profinetDevice.Identity.UniqueId)
        {
            SetName();
        }
    }

    private void SetName()
    {
        Name = _nameService.GetName(_profinetDevice);
    }

    /// <summary>
    /// The icon uses the GIoLinkMaster geometry tinted with BackgroundBrush as it stands at
    /// construction. No handler here redraws it when the brush changes.
    /// </summary>
    private ImageSource GenerateImageSource()
    {
        return _resourceManager.GetGeometryImage("GIoLinkMaster", BackgroundBrush);
    }

    private ImageSource GenerateConnectionSymbol()
    {
        var img = new DrawingImage(new GeometryDrawing
        {
            Brush = _resourceManager.GetResource<SolidColorBrush>("Brush_White"),
            Geometry = _resourceManager.GetResource<Geometry>("GNetwork")
        });
        img.Freeze();
        return img;
    }
}
