/*
 * Turns seven per-message-type toggles into a filter expression over the Function column of a
 * CANopen trace, and attaches only to CanOpenTraceDocViewModel. Each Show setter stores its flag,
 * raises a change notification and calls UpdateFilterString, which rebuilds FilterString from all
 * seven flags together. FilterString is empty when every type is shown. Otherwise it is one
 * parenthesised group that ORs a clause for each shown type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Can;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public sealed class CanOpenTraceFilterGroupViewModel : GroupContentViewModelBase, ITraceFilterSettings
{
    private string _filterString = string.Empty;
    private bool _showEmcy = true;
    private bool _showHeartbeat = true;
    private bool _showNmt = true;
    private bool _showSdo = true;
    private bool _showSync = true;
    private bool _showTxPdo = true;
    private bool _showSrdo = true;

    public CanOpenTraceFilterGroupViewModel()
    {
        // Orders this group relative to other groups.
        SortingIndex = 10;
    }

    public bool ShowSdo
    {
        get => _showSdo;
        set
        {
            _showSdo = value;
            NotifyOfPropertyChange();
            UpdateFilterString();
        }
    }

    public bool ShowTxPdo
    {
        get => _showTxPdo;
        set
        {
            if (value == _showTxPdo)
                return;
            _showTxPdo = value;
            NotifyOfPropertyChange();
            UpdateFilterString();
        }
    }

    public bool ShowEmcy
    {
        get => _showEmcy;
        set
        {
            if (value == _showEmcy)
                return;
            _showEmcy = value;
            NotifyOfPropertyChange();
            UpdateFilterString();
        }
    }

    public bool ShowNmt
    {
        get => _showNmt;
        set
        {
            if (value == _showNmt)
                return;
            _showNmt = value;
            NotifyOfPropertyChange();
            UpdateFilterString();
        }
    }

    public bool ShowHeartbeat
    {
        get => _showHeartbeat;
        set
        {
            if (value == _showHeartbeat)
                return;
            _showHeartbeat = value;
            NotifyOfPropertyChange();
            UpdateFilterString();
        }
    }

    public bool ShowSync
    {
        get => _showSync;
        set
        {
            if (value == _showSync)
                return;
            _showSync = value;
            NotifyOfPropertyChange();
            UpdateFilterString();
        }
    }

    public bool ShowSrdo
    {
        get => _showSrdo;
        set
        {
            if (value == _showSrdo)
                return;
            _showSrdo = value;
            NotifyOfPropertyChange();
            UpdateFilterString();
        }
    }


    public override string DisplayName { get; set; } = "Filter";

    /// <summary>
    /// Set raises the change notification, so each rebuild by UpdateFilterString is published to
    /// listeners.
    /// </summary>
    public string FilterString
    {
        get => _filterString;
        set => Set(ref _filterString, value);
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is CanOpenTraceDocViewModel;
    }

    private void UpdateFilterString()
    {
        // All types shown means no filtering, so the filter becomes an empty string rather than a
        // list of every type.
        if (_showNmt && _showEmcy && _showSdo && _showTxPdo && _showSync && _showHeartbeat && _showSrdo)
        {
            FilterString = string.Empty;
            return;
        }

        var filterList = "(";

        if (_showNmt)
            filterList += "[Function] = 'NMT' OR ";
        if (_showEmcy)
            filterList += "[Function] = 'EMCY' OR ";
        if (_showSdo)
            filterList += "[Function] = 'SDO' OR ";
        // A prefix match is used here, so any Function value that begins with TXPDO passes, not
        // just an exact TXPDO.
        if (_showTxPdo)
            filterList += "StartsWith ([Function], 'TXPDO') OR ";
        // Also a prefix match, as for TXPDO.
        if (_showSrdo)
            filterList += "StartsWith ([Function], 'SRDO') OR ";
        if (_showSync)
            filterList += "[Function] = 'SYNC' OR ";
        if (_showHeartbeat)
            filterList += "[Function] = 'HEARTBEAT' OR ";

        // A length of 1 means only the opening parenthesis was written, because every type is
        // hidden. A single comparison against a fixed literal is used so the result is still one
        // clause and not "()".
        if (filterList.Length == 1)
        {
            FilterString = "([Function] = 'All filtered')";
            return;
        }

        // Remove last 'OR' and add closing ')'
        filterList = filterList[..^3];
        filterList += ")";

        // Example with only NMT and SYNC shown: "(" plus "[Function] = 'NMT' OR " plus "[Function]
        // = 'SYNC' OR ", with the last three characters "OR " cut and ")" added, gives
        // "([Function] = 'NMT' OR [Function] = 'SYNC' )".
        FilterString = filterList;
    }
}
