/*
 * Provides the "Variable Info" group. Each SetItem call builds a fresh IoddVariableInfoViewModel
 * for the selected entry, or clears it when there is nothing to show, and InfoViewModel is
 * assigned through Set. The group counts as associated only with documents whose runtime type
 * equals one of the types given at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo;

public sealed class IoddVariableInfoGroupViewModel : GroupContentViewModelBase, IDependOnSelectedDataItem
{
    private readonly IEnumerable<Type> _associatedDocTypes;
    private IoddVariableInfoViewModel _infoViewModel;

    public IoddVariableInfoGroupViewModel(IEnumerable<Type> associatedDocTypes, int sortingIndex)
    {
        _associatedDocTypes = associatedDocTypes;
        SortingIndex = sortingIndex;
    }

    public override string DisplayName => "Variable Info";

    public IoddVariableInfoViewModel InfoViewModel
    {
        get => _infoViewModel;
        set => Set(ref _infoViewModel, value);
    }

    public void SetItem(IHaveDataItem entry)
    {
        // A null entry and an entry without an item are treated alike: both clear the info view.
        if (entry != null && entry.Item != null)
        {
            InfoViewModel = new IoddVariableInfoViewModel(entry);
        }
        else
        {
            InfoViewModel = null;
        }
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Compares exact runtime types, so a document of a subclass of an associated type does not
        // match, and an empty type list matches no document.
        return _associatedDocTypes.Where(d => doc.GetType() == d).Any();
    }
}
