/*
 * Tree node for one vendor that passes the vendor name and ID string to its base view model and
 * holds one IoddEntryViewModel child per indexed device. AddIodd and RemoveIodd update the
 * VendorInfo's IoddIndexInfos collection and the Children list together. ChildLeafCount reads that
 * collection and is re-notified after each change, so the count stays in step with the visible
 * entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;

public class VendorNodeViewModel : ItemSelectorTwoStringsViewModel
{
    private readonly IIoddManager _ioddManager;
    private readonly VendorInfo _vendorInfo;

    public VendorNodeViewModel(VendorInfo vendorInfo, IIoddManager ioddManager)
        : base(vendorInfo, vendorInfo.Name, vendorInfo.Id.ToString())
    {
        _vendorInfo = vendorInfo;
        _ioddManager = ioddManager;

        ToolTipText = CreateToolTipText(vendorInfo.Name);

        // Children start sorted by Text, and AddIodd keeps that order with SortedInsert.
        InitializeChildren(_vendorInfo.IoddIndexInfos.Select(x => new IoddEntryViewModel(x, _vendorInfo.Id, _vendorInfo.Name, _ioddManager)));
    }

    public string VendorUrl => _vendorInfo.Url;

    public int VendorId => _vendorInfo.Id;

    public int ChildLeafCount => _vendorInfo.IoddIndexInfos.Count;

    /// <summary>
    /// Falls back to a shared image when the vendor has no logo.
    /// </summary>
    public ImageSource VendorLogo => _vendorInfo.Logo ?? Assets.FallbackImage;

    public void AddIodd(Iodd iodd)
    {
        var indexInfo = new IoddIndexInfo(iodd);
        _vendorInfo.IoddIndexInfos.Add(indexInfo);

        var devVm = new IoddEntryViewModel(indexInfo, iodd.VendorId, iodd.VendorName, _ioddManager);
        Children.SortedInsert(devVm, x => x.Text);

        NotifyOfPropertyChange("ChildLeafCount");
    }

    public void RemoveIodd(Iodd iodd)
    {
        // Matches by DeviceId only and removes the first hit from both the index and the children;
        // an unknown device changes neither, but the count notification is still raised.
        var indexInfo = _vendorInfo.IoddIndexInfos.FirstOrDefault(i => i.DeviceId == iodd.DeviceId);
        if (indexInfo != null)
        {
            _vendorInfo.IoddIndexInfos.Remove(indexInfo);
        }

        var child = Children.OfType<IoddEntryViewModel>().FirstOrDefault(c => c.IoddIndexInfo.DeviceId == iodd.DeviceId);
        if (child != null)
        {
            Children.Remove(child);
        }

        NotifyOfPropertyChange("ChildLeafCount");
    }

    private void InitializeChildren(IEnumerable<IoddEntryViewModel> unorderedItems)
    {
        //clears all items from children
        Children.Clear();

        Children.AddRange(unorderedItems.OrderBy(x => x.Text));
    }

    private string CreateToolTipText(string vendorName)
    {
        var sb = new StringBuilder();

        // For example, RightText "310" yields "Vendor ID:\t310", then a newline and the vendor
        // name.
        sb.Append($"Vendor ID:\t{RightText}");
        sb.Append($"\n{vendorName}");

        return sb.ToString();
    }
}
