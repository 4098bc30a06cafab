/*
 * Displays a J1939 device in the topology with its bus address as the port number, labelled
 * "Channel". Its name includes the serial number when the identity carries one. Values are filled
 * in by the constructor. Later the model redraws its icon on BackgroundBrush changes and rebuilds
 * its name on rename events for its unique id. Dispose removes both handlers.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class J1939DeviceViewModel : TopologyItemViewModel, IChangeTopology
{
    private readonly IJ1939Device _j1939Device;
    private readonly INameService _nameService;
    private readonly IResourceManager _resourceManager;

    public J1939DeviceViewModel(ICoreServices coreServices, IJ1939Device device,
        Func<System.Threading.Tasks.Task?> selectItem)
        : base(device, selectItem)
    {
        _j1939Device = device;
        // Fails fast when the resource manager is missing, since all brushes and images come from
        // it.
        _resourceManager = coreServices.ResourceManager ?? throw new ArgumentNullException("ResourceManager");
        _nameService = coreServices.NameService;

        // Formats the address in uppercase hex without padding: address 28 gives "0x1C" and
        // address 5 gives "0x5".
        PortNumber = $"0x{device.Configuration.Address:X}";
        ActiveBackgroundBrush = _resourceManager.GetResource<System.Windows.Media.SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<System.Windows.Media.SolidColorBrush>("Brush_LorsavoMidGray");
        StateBrush = _resourceManager.GetResource<System.Windows.Media.SolidColorBrush>("Brush_LorsavoWebGreen");
        ImageSource = GenerateImageSource();
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        ConnectionTypeToolTip = "SAE J1939 Device";
        PropertyChanged += CanChannelViewModel_PropertyChanged;
        _nameService.RenameEvent += NameService_RenameEvent;
        SetName();
    }

    public event EventHandler TopologyChanged;

    public override bool ShowImageOnRightSide => true;

    public override bool ShowImageOnLeftSide => false;

    public override string? PortDescription => "Channel";

    public override void Dispose()
    {
        PropertyChanged -= CanChannelViewModel_PropertyChanged;
        _nameService.RenameEvent -= NameService_RenameEvent;
        base.Dispose();
    }

    private void NameService_RenameEvent(object sender, RenameEventArgs e)
    {
        if (e.Id == _j1939Device.Identity.UniqueId)
        {
            SetName();
        }
    }

    private void SetName()
    {
        // With a J1939DeviceIdentity, the serial goes on a second line: name Pump with serial 1234
        // gives Pump, a line break, then " Ser. No. 1234". A null name still yields the suffix,
        // because concatenating null with a string gives just the string.
        if (_j1939Device.Identity is J1939DeviceIdentity identity)
        {
            Name = _nameService.GetName(_j1939Device) + $"\n Ser. No. {identity.SerialNumber}";
            return;
        }
        // Other identities get the plain name, with null mapped to an empty string.
        Name = _nameService.GetName(_j1939Device) ?? "";
    }

    private void CanChannelViewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // The icon is tinted with BackgroundBrush, so it is redrawn whenever that property
        // changes.
        if (e.PropertyName.Equals("BackgroundBrush")) ImageSource = GenerateImageSource();
    }

    private System.Windows.Media.ImageSource GenerateImageSource()
    {
        return _resourceManager.GetGeometryImage("GSensor", BackgroundBrush);
    }

    private System.Windows.Media.ImageSource GenerateConnectionSymbol()
    {
        var result = new System.Windows.Media.DrawingImage(
            new System.Windows.Media.GeometryDrawing
            {
                Geometry = _resourceManager.GetResource<System.Windows.Media.Geometry>("GSensor"),
                Brush = _resourceManager.GetResource<System.Windows.Media.SolidColorBrush>("Brush_White")
            });
        result.Freeze();
        return result;
    }
}
