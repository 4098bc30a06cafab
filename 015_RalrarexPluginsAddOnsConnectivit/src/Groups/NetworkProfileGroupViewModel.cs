/*
 * Shows the network profile of the selected IO-Link sensor in the sensor connection topology
 * document. UpdateCurrentItem builds a NetworkProfileViewModel from the sensor's IODD and the
 * device variant matching its ProductId, or clears it when either is missing. When an IODD is
 * added later, the Caliburn.Micro event aggregator delivers IoddAddedEvent on the UI thread and
 * the profile is rebuilt if that IODD's vendor and device IDs match the current sensor.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceSummary;
using Ralrarex.Visuals.UserControls.IoLink.NetworkProfile;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups;

public class NetworkProfileGroupViewModel : GroupContentViewModelBase, IHandle<IoddAddedEvent>
{
    private NetworkProfileViewModel? _networkProfile;

    public NetworkProfileGroupViewModel(IEventAggregator eventAggregator)
    {
        eventAggregator.SubscribeOnUIThread(this);
    }

    public override string DisplayName => "Network Profile";
    public override int SortingIndex => 2;

    public bool HasNetworkInformation => NetworkProfile is {IsValid: true};

    public NetworkProfileViewModel? NetworkProfile
    {
        get => _networkProfile;
        // HasNetworkInformation is computed from this property, so both change notifications are
        // raised; binding to it alone would otherwise go stale.
        set
        {
            _networkProfile = value;
            NotifyOfPropertyChange(nameof(NetworkProfile));
            NotifyOfPropertyChange(nameof(HasNetworkInformation));
        }
    }

    public Task HandleAsync(IoddAddedEvent message, CancellationToken cancellationToken)
    {
        Handle(message);
        return Task.CompletedTask;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // Stays null for non-sensor items or sensors without a usable IODD, so assigning it below
        // also clears a profile left from the previous item.
        NetworkProfileViewModel? viewModel = null;

        if (item.ItemModel is IIoLinkSensor sensor)
        {
            Iodd? iodd = sensor.IoddExt?.Iodd;
            DeviceVariantT? deviceVariant = sensor.IoddExt?.GetDeviceVariant(sensor.ProductId);

            if (iodd is not null && deviceVariant is not null)
            {
                viewModel = new(iodd, deviceVariant);
            }
        }

        NetworkProfile = viewModel;
    }

    /// <summary>
    /// Depends only on the document type; any item is accepted here, and non-sensor items just get
    /// an empty profile.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is SensorConnectionTopologyDocViewModel;
    }

    private void Handle(IoddAddedEvent message)
    {
        // Events arriving while no IO-Link sensor is selected are dropped; UpdateCurrentItem will
        // read the IODD when a sensor is selected later.
        if (CurrentItem?.ItemModel is not IIoLinkSensor sensor)
        {
            return;
        }

        // Both IDs must match, so an IODD for another device from the same vendor leaves the
        // current profile untouched.
        if (message.Iodd.VendorId != sensor.VendorId || message.Iodd.DeviceId != sensor.DeviceId)
        {
            return;
        }

        var deviceVariant = message.Iodd.GetDeviceVariant(sensor.ProductId);

        NetworkProfile = new(message.Iodd, deviceVariant);
    }
}
