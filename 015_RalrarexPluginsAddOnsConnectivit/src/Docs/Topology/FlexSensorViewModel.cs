/*
 * Shows a Flex sensor as a topology entry with its image on the right, a fixed green status colour
 * and a "Channel" port label. Display values are set once in the constructor. Afterwards the model
 * listens to its own BackgroundBrush changes to redraw the sensor icon, and to rename events to
 * refresh the name. Dispose detaches both handlers.
 */
using System;
using System.Windows.Media;
using Ralrarex.Common.Extensions;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class FlexSensorViewModel : TopologyItemViewModel, IChangeTopology
{
    private readonly INameService _nameService;
    private readonly IResourceManager _resourceManager;
    private readonly IFlexSensor _sensor;

    public FlexSensorViewModel(ICoreServices coreServices, IFlexSensor sensor,
        Func<System.Threading.Tasks.Task?> selectItem)
        : base(sensor, selectItem)
    {
        _sensor = sensor;
        // A missing resource manager fails fast, since every brush and image below is fetched from
        // it.
        _resourceManager = coreServices.ResourceManager ?? throw new ArgumentNullException("ResourceManager");
        _nameService = coreServices.NameService;

        PortNumber = null;
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");
        // The status stays green, because nothing here subscribes to the sensor's state.
        StateBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebGreen");
        ImageSource = GenerateImageSource();
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        ConnectionTypeToolTip = "Flex Sensor";
        // Subscribing to its own PropertyChanged lets the icon be redrawn whenever BackgroundBrush
        // changes.
        PropertyChanged += FlexSensorViewModel_PropertyChanged;
        _nameService.RenameEvent += NameService_RenameEvent;
        SetName();
    }

    public event EventHandler TopologyChanged;

    public override bool ShowImageOnRightSide => true;

    public override bool ShowImageOnLeftSide => false;

    public override string? PortDescription => "Channel";

    public override void Dispose()
    {
        PropertyChanged -= FlexSensorViewModel_PropertyChanged;
        _nameService.RenameEvent -= NameService_RenameEvent;
        base.Dispose();
    }

    private void NameService_RenameEvent(object sender, RenameEventArgs e)
    {
        if (e.Id == _sensor.Identity.UniqueId)
        {
            SetName();
        }
    }

    private void SetName()
    {
        // A null name from the service becomes an empty string, so Name is never null.
        Name = _nameService.GetName(_sensor) ?? "";
    }

    private void FlexSensorViewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only BackgroundBrush matters here, because GenerateImageSource tints the icon with it.
        if (e.PropertyName.Equals("BackgroundBrush")) ImageSource = GenerateImageSource();
    }

    private ImageSource GenerateImageSource()
    {
        return _resourceManager.GetGeometryImage("GSensor", BackgroundBrush);
    }

    private ImageSource GenerateConnectionSymbol()
    {
        var result = new DrawingImage(
            new GeometryDrawing
            {
                Geometry = _resourceManager.GetResource<Geometry>("GSensor"),
                Brush = _resourceManager.GetResource<SolidColorBrush>("Brush_White")
            });
        result.Freeze();
        return result;
    }
}
