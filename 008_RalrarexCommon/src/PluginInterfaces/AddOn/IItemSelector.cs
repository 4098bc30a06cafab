/*
 * Bindable selector for a module's items. Root items and root filters are added, one root filter
 * can be selected, and items are shown through a WPF ListCollectionView whose order can be set
 * with a custom IComparer. Items can be cleared all at once or by filter, selectable items
 * enumerated, and SelectItem runs asynchronously and returns a Task. ItemSelected and
 * PropertyChanged report the selection and other changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Caliburn.Micro;
using System.Windows.Data;

namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    public interface IItemSelector : INotifyPropertyChanged
    {
        event Action<IItemSelectorItemViewModel> ItemSelected;

        IItemSelectorItemViewModel SelectedItem { get; }

        BindableCollection<IItemSelectorItemViewModel> Items { get; }

        ListCollectionView ItemsView { get; }

        BindableCollection<IItemFilter<IItemSelectorItemViewModel>> RootFilters { get; }

        IItemFilter<IItemSelectorItemViewModel> SelectedRootFilter { get; set; }

        bool ShowFilterBox { get; set; }

        void AddRootItem(IItemSelectorItemViewModel item);
        void AddRootFilter(IItemFilter<IItemSelectorItemViewModel> filter);

        void ClearItems();
        void ClearItemsByFilter(IItemFilter<IItemSelectorItemViewModel> filter);

        Task SelectItem(IItemSelectorItemViewModel item);

        IEnumerable<IItemSelectorItemViewModel> EnumSelectableItems();

        void SetCustomSorting(System.Collections.IComparer comparer);
    }
}
