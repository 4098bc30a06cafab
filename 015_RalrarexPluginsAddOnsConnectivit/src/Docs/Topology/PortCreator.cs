/*
 * PortCreator turns an IIoLinkPort device into a PortViewModel and gives it a callback that
 * navigates the item selector to the entry whose model is that same port instance. PortViewModel
 * shows the port's mode as both its name and its icon, and raises TopologyChanged on every port
 * state change. When the port API supports mode configuration, it also redraws the name, image and
 * glyph on each mode change. Dispose undoes both subscriptions.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Resources;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class PortCreator : TopologyItemCreator<IIoLinkPort>
{
    private readonly IItemSelectorNavigator _navigator;
    private readonly IResourceManager _resourceManager;

    public PortCreator(IResourceManager resourceManager, IItemSelectorNavigator navigator)
    {
        _resourceManager = resourceManager ?? throw new ArgumentNullException(nameof(resourceManager));
        _navigator = navigator;
    }
    /// <summary>
    /// The type check runs first, so a non-port device throws ArgumentException before any callback
    /// is built.
    /// </summary>
    public override TopologyItemViewModel Create(IDevice device)
    {
        if (device is not IIoLinkPort port)
        {
            throw new ArgumentException($"Device must be of type {Type}", nameof(device));
        }
        // The callback captures the port. The predicate compares by reference, so only the
        // selector entry holding this exact instance is selected.
        Func<Task> selectItem = () => _navigator.NavigateTo(selectorItemVm =>
        {
            IIoLinkPort? item = selectorItemVm.ItemModel as IIoLinkPort;
            return item != null && item == port;
        });
        return new PortViewModel(_resourceManager, port, selectItem);
    }
}

public class PortViewModel : TopologyItemViewModel, IChangeTopology
{
    private readonly IIoLinkPort _port;

    private readonly IResourceManager _resourceManager;

    /// <summary>
    /// Active and inactive brushes are the same resource, so the background looks alike in both
    /// states. PortNumber comes from the port's own name.
    /// </summary>
    public PortViewModel(IResourceManager resourceManager, IIoLinkPort port, Func<Task> selectItem) : base(port, selectItem)
    {
        _resourceManager = resourceManager ?? throw new ArgumentNullException(nameof(resourceManager));
        _port = port;
        _port.StateChanged += Port_StateChanged;
        Name = GetPortModeName();
        PortNumber = port.PortName;
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebSemiDark");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebSemiDark");
        ImageSource = GenerateImageSource(BackgroundBrush);
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        ConnectionTypeToolTip = "IO-Link";
        // Mode-change handling only exists when PortApi implements ICanConfigurePortMode. Dispose
        // repeats this type test to unsubscribe.
        if (_port.PortApi is ICanConfigurePortMode portModeApi)
        {
            portModeApi.PortModeChanged += PortMode_PortModeChanged;
        }
    }

    public event EventHandler? TopologyChanged;

    public override bool ShowImageOnRightSide => true;
    public override bool ShowImageOnLeftSide => false;

    public override void Dispose()
    {
        _port.StateChanged -= Port_StateChanged;
        if (_port.PortApi is ICanConfigurePortMode portModeApi)
        {
            portModeApi.PortModeChanged -= PortMode_PortModeChanged;
        }
        base.Dispose();
    }

    #region Event handler

    /// <summary>
    /// The new state is not inspected; every state change triggers TopologyChanged.
    /// </summary>
    private void Port_StateChanged(object? sender, IoLinkPortStateChangedEventArgs e)
    {
        TopologyChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    /// <summary>
    /// Both IO-Link modes map to "GIoLink"; SIO input, SIO output and Deactivated map to
    /// "GDigitalInOut"; any other mode maps to "GPortDisabled". Example: Mode.SioOutput gives
    /// "GDigitalInOut".
    /// </summary>
    private ImageSource GenerateImageSource(SolidColorBrush brush)
    {
        string resourceId = _port.Mode switch
        {
            Mode.IoLinkManual            => "GIoLink",
            Mode.IoLink            => "GIoLink",
            Mode.SioInput        => "GDigitalInOut",
            Mode.SioOutput      => "GDigitalInOut",
            Mode.Deactivated     => "GDigitalInOut",
            _                    => "GPortDisabled"
        };
        return _resourceManager.GetGeometryImage(resourceId, brush);
    }

    /// <summary>
    /// Reuses the mode mapping but draws it in white, then freezes the result so it cannot be
    /// modified afterwards.
    /// </summary>
    private ImageSource GenerateConnectionSymbol()
    {
        var ioLinkSymbol = GenerateImageSource(_resourceManager.GetResource<SolidColorBrush>("Brush_White"));
        ioLinkSymbol.Freeze();
        return ioLinkSymbol;
    }

    /// <summary>
    /// All three mode-derived values are rebuilt together so the name, tile image and glyph stay in
    /// step. ConnectionTypeSymbol is announced with an explicit property-change notification.
    /// </summary>
    private void PortMode_PortModeChanged(object? sender, EventArgs e)
    {
        Name = GetPortModeName();
        ImageSource = GenerateImageSource(BackgroundBrush);
        ConnectionTypeSymbol = GenerateConnectionSymbol();
        NotifyOfPropertyChange(nameof(ConnectionTypeSymbol));
    }

    /// <summary>
    /// The name is the description text of the current mode value.
    /// </summary>
    private string GetPortModeName() => _port.Mode.GetDescription();
}
