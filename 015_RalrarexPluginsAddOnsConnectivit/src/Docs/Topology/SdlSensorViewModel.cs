/*
 * Builds a tile for an SDL sensor. The constructor sets blue and gray background brushes, a sensor
 * geometry image, a white USB glyph and the name from the name service, then listens for renames.
 * It sets no state brush, tooltip or state subscription, and nothing in the class invokes
 * TopologyChanged. Dispose removes the rename subscription.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class SdlSensorViewModel : TopologyItemViewModel, IChangeTopology
{
    private readonly ISdlSensor _sdlSensor;
    private readonly INameService _nameService;

    private readonly IResourceManager _resourceManager;

    /// <summary>
    /// The sensor image is created after the brushes because it is tinted with BackgroundBrush at
    /// that moment. coreServices has no null check.
    /// </summary>
    public SdlSensorViewModel(ICoreServices coreServices, ISdlSensor sensor, Func<Task> selectItem) : base(sensor, selectItem)
    {
        _resourceManager = coreServices.ResourceManager;
        _nameService = coreServices.NameService;
        _sdlSensor = sensor ?? throw new ArgumentNullException(nameof(sensor));
        PortNumber = null;
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");
        ImageSource = GenerateImageSource();
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        SetName();
        _nameService.RenameEvent += NameService_RenameEvent;
    }

    public event EventHandler? TopologyChanged;

    /// <summary>
    /// The image sits on the right side of the tile, not the left.
    /// </summary>
    public override bool ShowImageOnRightSide => true;
    public override bool ShowImageOnLeftSide => false;

    public override void Dispose()
    {
        _nameService.RenameEvent -= NameService_RenameEvent;
        base.Dispose();
    }

    #region Event handler

    /// <summary>
    /// Renames of other items are ignored by comparing against the sensor's unique id.
    /// </summary>
    private void NameService_RenameEvent(object? sender, RenameEventArgs e)
    {
        if (e.Id == _sdlSensor.Identity.UniqueId)
        {
            SetName();
        }
    }

    #endregion

    private void SetName()
    {
        Name = _nameService.GetName(_sdlSensor);
    }

    /// <summary>
    /// Always the "GSensor" geometry in the current background brush.
    /// </summary>
    private ImageSource GenerateImageSource()
    {
        return _resourceManager.GetGeometryImage("GSensor", BackgroundBrush);
    }

    /// <summary>
    /// The glyph is the fixed USB geometry in white, frozen so it cannot be modified afterwards.
    /// </summary>
    private ImageSource GenerateConnectionSymbol()
    {
        var symbol = new DrawingImage(new GeometryDrawing
        {
            Brush = _resourceManager.GetResource<SolidColorBrush>("Brush_White"),
            Geometry = _resourceManager.GetResource<Geometry>("GUsb")
        });
        symbol.Freeze();
        return symbol;
    }
}
