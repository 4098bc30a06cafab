/*
 * Drives the data-source tab. The user picks a top-level entry from SourceMenu, its leaves become
 * the candidate list, and the chosen leaf becomes SelectedTileContentSource. The constructor
 * restores a saved selection from TileConfigurationData. FilterExpression turns a wildcard pattern
 * into a regex that OnFilter applies to each list item, hiding inactive sources and re-raising the
 * current selection when it passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Data;
using Ralrarex.Common.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration;

public class DataSourceViewModel : PropertyChangedBase, ITabItem
{
    private readonly TileConfigurationData _data;
    private string _filterExpression;
    private string _filterRegEx;
    private ITileContentSource _selectedMenu;
    private ITileContentSource _selectedSourceItem;
    private ITileContentSource _selectedTileContentSource;
    private IEnumerable<ITileContentSource> _tileContentSources;

    public DataSourceViewModel(TileConfigurationData data)
    {
        _data = data ?? throw new ArgumentNullException(nameof(data));
        InitSourceSelection();
    }

    public IEnumerable<ITileContentSource> SourceMenu => _data.SourceMenu;

    public ITileContentSource SelectedMenu
    {
        get => _selectedMenu;
        set
        {
            _selectedMenu = value;
            // If the new menu has no active leaf, FirstOrDefault yields null, which the
            // SelectedSourceItem setter ignores, so the earlier selection stays.
            TileContentSources = SelectedMenu?.GetLeaves();
            SelectedSourceItem = TileContentSources?.FirstOrDefault(x => x.IsActive);
            NotifyOfPropertyChange();
        }
    }

    public IEnumerable<ITileContentSource> TileContentSources
    {
        get => _tileContentSources;
        set => Set(ref _tileContentSources, value);
    }

    public ITileContentSource SelectedSourceItem
    {
        get => _selectedSourceItem;
        set
        {
            // Null is ignored, and reselecting the same item does nothing.
            // SelectedTileContentSource changes together with the item, and the inactive-state
            // properties are re-raised only when that value changed too.
            if (value is null || !Set(ref _selectedSourceItem, value) ||
                !Set(ref _selectedTileContentSource, value, nameof(SelectedTileContentSource)))
            {
                return;
            }

            NotifyOfPropertyChange(nameof(InactiveSourceText));
            NotifyOfPropertyChange(nameof(SelectedSourceIsInactive));
        }
    }

    public ITileContentSource SelectedTileContentSource => _selectedTileContentSource;

    public bool SelectedSourceIsInactive => SelectedTileContentSource?.IsActive == false;

    public string InactiveSourceText => $"The selected Data Source is inactive\n" +
                                        $"({SelectedTileContentSource?.Branch} > {SelectedTileContentSource?.Name})";

    public string FilterExpression
    {
        get => _filterExpression;
        set
        {
            if (_filterExpression != value)
            {
                // Escapes the text, then turns the escaped wildcards back into regex, so "ab*c?"
                // becomes "ab.*c.". The pattern is unanchored and matches anywhere in a name, e.g.
                // in "xab12cd".
                _filterRegEx = string.IsNullOrEmpty(value)
                    ? null
                    : Regex.Escape(value).Replace("\\*", ".*").Replace("\\?", ".");

                Set(ref _filterExpression, value);
            }
        }
    }

    public string DisplayName => "Data Source";

    public void OnFilter(FilterEventArgs args)
    {
        if (args.Item is not ITileContentSource source)
        {
            return;
        }

        // Inactive sources are rejected whatever the filter says.
        args.Accepted = source.IsActive;
        if (!args.Accepted)
        {
            return;
        }

        if (_filterRegEx is not null)
        {
            args.Accepted = Regex.IsMatch(source.Name, _filterRegEx, RegexOptions.IgnoreCase) ||
                            Regex.IsMatch(source.Branch, _filterRegEx, RegexOptions.IgnoreCase);
        }
        else
        {
            args.Accepted = true;
        }

        // When the filter pass accepts the selected item, its selection is pushed to the view
        // again.
        if (args.Accepted && source == SelectedSourceItem)
        {
            ReapplyCurrentSourceSelection();
        }
    }

    /// <summary>
    /// Runs from the constructor, so fields are set without notifications. The chosen menu is the
    /// one whose subtree holds the saved selection, otherwise the first one. Without a saved
    /// selection, the first active leaf is taken, or the first leaf if none is active, since
    /// OrderBy keeps the original order among equal keys. SelectedSourceItem stays null when that
    /// source is inactive.
    /// </summary>
    private void InitSourceSelection()
    {
        if (_data.SourceMenu == null || !_data.SourceMenu.Any())
        {
            throw new ArgumentNullException("SourceMenu may not be null or empty");
        }

        _selectedMenu =
            _data.SourceMenu.FirstOrDefault(IsMenuForSelectedChild) ??
            _data.SourceMenu.First();

        _tileContentSources = _selectedMenu.GetLeaves();

        _selectedTileContentSource =
            _data.SelectedTileContentSource ??
            _tileContentSources.OrderBy(x => x.IsActive ? 0 : 1).FirstOrDefault();

        _selectedSourceItem =
            _selectedTileContentSource?.IsActive == true
                ? _selectedTileContentSource
                : null;
    }

    /// <summary>
    /// Clearing the field and notifying before setting it back makes the setter see a change, so
    /// bindings receive the same item anew.
    /// </summary>
    private void ReapplyCurrentSourceSelection()
    {
        var selectedItem = SelectedSourceItem;
        _selectedSourceItem = null;
        NotifyOfPropertyChange(nameof(SelectedSourceItem));
        SelectedSourceItem = selectedItem;
    }

    /// <summary>
    /// Searches the children depth-first for the saved selection; an entry without children returns
    /// false.
    /// </summary>
    private bool IsMenuForSelectedChild(ITileContentSource parent)
    {
        if (!parent.Children.Any())
        {
            return false;
        }

        foreach (var child in parent.Children)
        {
            if (child == _data.SelectedTileContentSource)
            {
                return true;
            }

            if (IsMenuForSelectedChild(child))
            {
                return true;
            }
        }

        return false;
    }
}
