/*
 * The tile is filled once in the constructor from the interface's connection parameters and
 * current state. Its label comes from the name service and is refreshed on renames with a matching
 * unique id. The icon and connection glyph are fixed to the master geometry and a white USB glyph,
 * whatever connection type the tooltip names. Dispose removes both subscriptions.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

/// <summary>
/// Topology item for an SDL interface; the state colour follows its state changes, and the
/// topology is rebuilt when it connects or drops.
/// </summary>
public class SdlInterfaceViewModel : TopologyItemViewModel, IChangeTopology
{
    private readonly ISdlInterface _sdlInterface;
    private readonly INameService _nameService;

    private readonly IResourceManager _resourceManager;

    /// <summary>
    /// Brushes are set before GenerateImageSource, which tints the icon with BackgroundBrush at
    /// that moment. coreServices is dereferenced without a null check.
    /// </summary>
    public SdlInterfaceViewModel(ICoreServices coreServices, ISdlInterface sdlInterface, Func<Task> selectItem) : base(sdlInterface, selectItem)
    {
        _resourceManager = coreServices.ResourceManager;
        _nameService = coreServices.NameService;
        _sdlInterface = sdlInterface ?? throw new ArgumentNullException(nameof(sdlInterface));
        PortNumber = null;
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");
        // The tooltip is the enum member's name of the connection type.
        ConnectionTypeToolTip = _sdlInterface.ConnectionParameters.ConnectionType.ToString();
        ImageSource = GenerateImageSource();
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        SetAdditionalConnectionInfo();
        SetStateBrush(sdlInterface.State);
        SetName();
        _sdlInterface.StateChanged += SdlInterface_StateChanged;
        _nameService.RenameEvent += NameService_RenameEvent;
    }

    public event EventHandler? TopologyChanged;

    public override void Dispose()
    {
        _sdlInterface.StateChanged -= SdlInterface_StateChanged;
        _nameService.RenameEvent -= NameService_RenameEvent;
        base.Dispose();
    }

    /// <summary>
    /// Only COM-port-and-baud-rate parameters contribute text, namely their COM port. Other
    /// parameter types leave AdditionalConnectionInfo unset.
    /// </summary>
    private void SetAdditionalConnectionInfo()
    {
        switch (_sdlInterface.ConnectionParameters)
        {
            case ComPortAndBaudrateConnectionParameters usbParas:
                AdditionalConnectionInfo = usbParas.ComPort;
                break;
            default: break;
        }
    }

    /// <summary>
    /// Online gives green; every other state gives red.
    /// </summary>
    private void SetStateBrush(DeviceState state)
    {
        var brushKeyName = state == DeviceState.Online ? "Brush_LorsavoWebGreen" : "Brush_LorsavoWebRed";
        StateBrush = _resourceManager.GetResource<SolidColorBrush>(brushKeyName);
    }

    #region Event handler

    /// <summary>
    /// Both Online and Offline raise TopologyChanged. Any other new state only changes the colour.
    /// </summary>
    private void SdlInterface_StateChanged(object? sender, DeviceStateChangedEventArgs e)
    {
        SetStateBrush(e.NewState);
        if (e.NewState is DeviceState.Online or DeviceState.Offline)
        {
            TopologyChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The id filter ignores renames of other items, since RenameEvent is shared by all named
    /// objects.
    /// </summary>
    private void NameService_RenameEvent(object? sender, RenameEventArgs e)
    {
        if (e.Id == _sdlInterface.Identity.UniqueId)
        {
            SetName();
        }
    }

    #endregion

    private void SetName()
    {
        Name = _nameService.GetName(_sdlInterface);
    }

    /// <summary>
    /// Always the "GIoLinkMaster" geometry, tinted with the BackgroundBrush current at call time.
    /// </summary>
    private ImageSource GenerateImageSource()
    {
        return _resourceManager.GetGeometryImage("GIoLinkMaster", BackgroundBrush);
    }

    /// <summary>
    /// The glyph is the USB geometry regardless of connection type, and it is frozen so it cannot
    /// be modified afterwards.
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
