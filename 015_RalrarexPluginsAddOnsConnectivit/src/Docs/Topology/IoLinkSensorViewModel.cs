/*
 * Shows an IO-Link sensor in the topology with its port name, the sensor's own image when it has
 * one, and an IO-Link connection glyph. If the sensor raises PropertyChanged, each change is
 * forwarded as notifications for Name and ImageSource so that bindings re-read them. Rename events
 * for the sensor's unique id refresh the name. Dispose removes both subscriptions, repeating the
 * same INotifyPropertyChanged check that was used to subscribe.
 */
using System;
using System.Windows.Media;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Extensions;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class IoLinkSensorViewModel : TopologyItemViewModel, IDisposable
{
    private readonly INameService _nameService;
    private readonly IResourceManager _resourceManager;
    private readonly IIoLinkSensor _sensor;

    public IoLinkSensorViewModel(ICoreServices coreServices, IIoLinkSensor sensor,
        Func<System.Threading.Tasks.Task?> selectItem)
        : base(sensor, selectItem)
    {
        _resourceManager = coreServices.ResourceManager;
        _nameService = coreServices.NameService;
        _sensor = sensor;

        // Sensors that do not notify get no forwarding. The matching type test in Dispose keeps
        // subscribe and unsubscribe paired.
        if (_sensor is System.ComponentModel.INotifyPropertyChanged notifyingSensor)
            notifyingSensor.PropertyChanged += Sensor_PropertyChanged;

        // Without a port, PortNumber is not set here.
        if (_sensor?.Port is { } port) PortNumber = port.PortName;
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");
        StateBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebGreen");
        // Prefers the sensor's own image and falls back to a black sensor geometry when that
        // returns null.
        ImageSource = _sensor.GetSensorImage() ?? GenerateDefaultImageSource();
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        ConnectionTypeToolTip = "IO-Link";
        SetName();
        _nameService.RenameEvent += NameService_RenameEvent;
    }

    public override bool ShowImageOnRightSide => true;

    public override bool ShowImageOnLeftSide => false;

    public override void Dispose()
    {
        if (_sensor is System.ComponentModel.INotifyPropertyChanged sensor)
            sensor.PropertyChanged -= Sensor_PropertyChanged;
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
        Name = _nameService.GetName(_sensor);
    }

    private ImageSource GenerateDefaultImageSource()
    {
        return _resourceManager.GetGeometryImage("GSensor", "Brush_Black");
    }

    private ImageSource GenerateConnectionSymbol()
    {
        var result = new DrawingImage(
            new GeometryDrawing
            {
                Geometry = _resourceManager.GetResource<Geometry>("GIoLink"),
                Brush = _resourceManager.GetResource<SolidColorBrush>("Brush_White")
            });
        result.Freeze();
        return result;
    }

    private void Sensor_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Both notifications are raised for every sensor property change, whichever property
        // changed. The stored values themselves are not recomputed here.
        NotifyOfPropertyChange("Name");
        NotifyOfPropertyChange("ImageSource");
    }
}
