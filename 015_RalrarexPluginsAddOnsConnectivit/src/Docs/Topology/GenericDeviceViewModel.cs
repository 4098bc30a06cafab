/*
 * Fallback topology entry for a device without a dedicated view model, shown with a generic help
 * icon tinted by the current background. It keeps its name in step with rename events for the
 * device's unique id and redraws the icon when BackgroundBrush changes. Dispose detaches both
 * handlers.
 */
using System;
using System.Windows.Media;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public class GenericDeviceViewModel : TopologyItemViewModel
{
    private readonly IIdentity _identity;
    private readonly INameService _nameService;
    private readonly IResourceManager _resourceManager;

    public GenericDeviceViewModel(IResourceManager resourceManager, INameService nameService, IDevice device,
        Func<System.Threading.Tasks.Task?> selectItem)
        : base(device, selectItem)
    {
        _resourceManager = resourceManager ?? throw new ArgumentNullException(nameof(resourceManager));
        _nameService = nameService;
        // The identity is cached so rename events can be matched by unique id without going back
        // to the device.
        _identity = device.Identity;
        ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
        InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");
        ImageSource = GenerateImageSource();
        // Name is set straight from the service here; no empty-string fallback is applied.
        Name = _nameService.GetName(device);
        _nameService.RenameEvent += NameService_RenameEvent;
        PropertyChanged += This_PropertyChanged;
    }

    public override void Dispose()
    {
        _nameService.RenameEvent -= NameService_RenameEvent;
        PropertyChanged -= This_PropertyChanged;
        base.Dispose();
    }

    private void This_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName.Equals("BackgroundBrush")) ImageSource = GenerateImageSource();
    }

    private void NameService_RenameEvent(object? sender, RenameEventArgs e)
    {
        if (e.Id == _identity.UniqueId)
        {
            // Re-reads the name through the base Device property rather than through a stored
            // field.
            Name = _nameService.GetName(Device);
        }
    }

    private ImageSource GenerateImageSource()
    {
        return _resourceManager.GetGeometryImage("GHelp", BackgroundBrush);
    }
}
