/*
 * Shows vendor and device details of the IODD behind the current item on the IODD info document.
 * UpdateCurrentItem resolves the IODD through the manager when the index info has none yet, caches
 * it there, and then calls Refresh so every computed property is read again. Each property yields
 * null while no IODD is set.
 */
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using System;
using System.Windows.Media.Imaging;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups;

public sealed class IoddInfoViewModel : GroupContentViewModelBase
{
    private readonly IIoddManager _ioddManager;

    public IoddInfoViewModel(IIoddManager ioddManager)
    {
        _ioddManager = ioddManager;
        SortingIndex = 0;
    }

    public Iodd? Iodd { get; private set; }

    public override string DisplayName => "IODD";

    public BitmapImage? VendorLogo => Iodd?.VendorLogo;

    public BitmapImage? FamilyLogo => Iodd?.FirstDeviceIcon;

    public string? VendorUrl => Iodd?.VendorUrl;

    public string? VendorId => Iodd?.VendorId.ToString();

    public string? VendorName => Iodd?.VendorName;

    public string? VendorText => Iodd?.VendorText;

    public string? DeviceId => Iodd?.DeviceId.ToString();

    public string? DeviceName => Iodd?.DeviceName;

    public string? DeviceFamily => Iodd?.DeviceFamily;

    public string? Version => Iodd?.DocumentVersion;

    public string? IoLinkVersion => Iodd?.IoLinkVersion.GetDescription();

    public string? ReleaseDate => Iodd?.ReleaseDate.ToShortDateString();

    /// <summary>
    /// True only when an IODD is present and its CRC check failed; when no IODD is set, this is
    /// false.
    /// </summary>
    public bool IsInvalid => Iodd?.IsCrcValid == false;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is IoddInfoDocViewModel;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // Items that are not entries, or that have no index info, leave the previously shown IODD
        // in place.
        if (item is IoddEntryViewModel viewModel)
        {
            var info = viewModel.IoddIndexInfo;
            if (info is not null)
            {
                // The lookup runs only while the shared info has no IODD, and the result is stored
                // on that info for later views. A null from FindIodd is retried the next time.
                info.Iodd ??= _ioddManager.FindIodd(viewModel.VendorId, info.DeviceId);
                Iodd = info.Iodd;
            }
        }

        Refresh();
    }
}
