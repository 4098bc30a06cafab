/*
 * Keeps a drop-down's items and current selection, and reports each selection to ItemSelected
 * subscribers. Whenever the Items collection changes, the current item is kept if that exact
 * instance is still in the list. Otherwise the selection moves to the first item, or to null when
 * the list is empty.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class DropDownViewModel : PropertyChangedBase
    {
        private DropDownItemViewModel _currentItem;
        private bool _isDropDownAllowed = true;
        private ObservableCollection<DropDownItemViewModel> _items = new ObservableCollection<DropDownItemViewModel>();

        public DropDownViewModel()
        {
            // The handler is attached only to the collection created with the field.
            Items.CollectionChanged += Items_CollectionChanged;
        }

        /// <summary>
        /// A public delegate field rather than an event. It fires on every CurrentItem assignment,
        /// including reassigning the same item or null.
        /// </summary>
        public EventHandler<DropDownItemViewModel> ItemSelected;

        public bool IsDropDownAllowed
        {
            get => _isDropDownAllowed;
            set
            {
                _isDropDownAllowed = value;
                NotifyOfPropertyChange(() => IsDropDownAllowed);
            }
        }

        public ObservableCollection<DropDownItemViewModel> Items
        {
            get => _items;
            private set
            {
                _items = value;
                NotifyOfPropertyChange(() => Items);
            }
        }

        public DropDownItemViewModel CurrentItem
        {
            get => _currentItem;
            set
            {
                _currentItem = value;
                NotifyOfPropertyChange(() => CurrentItem);
                ItemSelected?.Invoke(this, CurrentItem);
            }
        }

        /// <summary>
        /// Membership is checked by reference, so an equal but distinct instance does not keep the
        /// selection. Removing the selected item or clearing the list triggers a reselection.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in Items)
            {
                if (ReferenceEquals(CurrentItem, item))
                {
                    return;
                }
            }

            CurrentItem = Items.FirstOrDefault();
        }
    }
}
