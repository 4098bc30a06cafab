/*
 * Shows one network profile per device variant of the current entry's IODD and tracks the selected
 * profile. UpdateCurrentItem clears the list and refills it from CreateProfiles when the item is
 * an IoddEntryViewModel whose IoDevice can be read. It then selects the first profile, or null,
 * and notifies HasNetworkInformation.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using Ralrarex.Visuals.UserControls.IoLink.NetworkProfile;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups;

public class NetworkProfilesGroupViewModel : GroupContentViewModelBase
{
    private NetworkProfileViewModel? _selectedProfile;

    public RangeObservableCollection<NetworkProfileViewModel> NetworkProfiles { get; } = new RangeObservableCollection<NetworkProfileViewModel>();

    public override string DisplayName => "Network Profiles";

    public override int SortingIndex => 1;

    /// <summary>
    /// Computed on each read, so UpdateCurrentItem raises its change notification itself after
    /// refilling the list.
    /// </summary>
    public bool HasNetworkInformation => NetworkProfiles.Any(profile => profile.IsValid);

    public NetworkProfileViewModel? SelectedProfile
    {
        get => _selectedProfile;
        set
        {
            _selectedProfile = value;
            NotifyOfPropertyChange(nameof(SelectedProfile));
        }
    }

    public override void UpdateCurrentItem(IItemModelContainer? item)
    {
        base.UpdateCurrentItem(item);

        // Cleared before any check so a previous entry's profiles never remain.
        NetworkProfiles.Clear();

        if (item is IoddEntryViewModel entry)
        {
            if (entry.IoddIndexInfo.Iodd is not { } iodd)
            {
                return;
            }
            try
            {
                // Reads IoDevice only to see whether it throws; on an exception, or a null Iodd
                // above, the method returns before the selection and notification steps below.
                _ = iodd.IoDevice;
            }
            catch
            {
                return;
            }
            NetworkProfiles.AddRange(CreateProfiles(iodd));
        }

        // For a non-entry item the list is empty here, so SelectedProfile becomes null.
        SelectedProfile = NetworkProfiles.FirstOrDefault();
        NotifyOfPropertyChange(nameof(HasNetworkInformation));
    }


    public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc) => doc is IoddInfoDocViewModel;


    private IEnumerable<NetworkProfileViewModel> CreateProfiles(Iodd iodd)
    {
        // Any null link in this chain gives null, and the sequence then ends with no profiles.
        var deviceVariants = iodd?.IoDevice?.ProfileBody?.DeviceIdentity?.DeviceVariantCollection?.DeviceVariant.SaveIterate();

        if (deviceVariants == null)
        {
            yield break;
        }

        // Evaluated lazily when AddRange enumerates it; each variant yields one profile built with
        // the same iodd.
        foreach (var deviceVariant in deviceVariants)
        {
            yield return new NetworkProfileViewModel(iodd!, deviceVariant);
        }
    }
}
