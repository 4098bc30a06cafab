/*
 * Holds a list of RadioBoxItem and keeps one selected item after each selection change. Every item
 * added to Items is subscribed to. When an item reports IsSelected as true, every other item is
 * unselected and SelectedItem is re-raised. SelectedItem is computed on each read rather than
 * stored.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class RadioBoxViewModel : PropertyChangedBase, IDisposable
    {
        public ObservableCollection<RadioBoxItem> Items { get; } = new ObservableCollection<RadioBoxItem>();

        public RadioBoxViewModel()
        {
            Items.CollectionChanged += Items_CollectionChanged;
        }

        public RadioBoxItem SelectedItem
        {
            // Returns the first selected item, or null when none is selected.
            get => Items.FirstOrDefault( item => item.IsSelected );
            set
            {
                // Null is ignored, so the selection cannot be cleared through this setter.
                if(value == null || value.IsSelected)
                {
                    return;
                }

                // For an item in Items this also runs Item_PropertyChanged, which unselects the
                // rest and raises SelectedItem once more.
                value.IsSelected = true;
                NotifyOfPropertyChange( nameof(SelectedItem) );
            }
        }

        /// <summary>
        /// Unsubscribes from the collection and from every current item without removing the items.
        /// </summary>
        public virtual void Dispose()
        {
            Items.CollectionChanged -= Items_CollectionChanged;
            foreach(var item in Items)
            {
                item.PropertyChanged -= Item_PropertyChanged;
            }
        }

        /// <summary>
        /// Compares with object.Equals, so a boxed value id matches an equal value. Only the first
        /// match is selected, and no match leaves the selection unchanged.
        /// </summary>
        public void SelectItemById( object id )
        {
            foreach(var item in Items)
            {
                if(Equals( item.ItemId, id ))
                {
                    item.IsSelected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Keeps item subscriptions in step with Items: removed items are unhooked and added ones
        /// hooked, so a Replace does both.
        /// </summary>
        private void Items_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            if(e.OldItems != null)
            {
                foreach(RadioBoxItem item in e.OldItems)
                {
                    item.PropertyChanged -= Item_PropertyChanged;
                }
            }

            if(e.NewItems != null)
            {
                foreach(RadioBoxItem item in e.NewItems)
                {
                    item.PropertyChanged += Item_PropertyChanged;
                }
            }
        }

        private void Item_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            var senderItem = sender as RadioBoxItem;
            if(senderItem == null)
            {
                return;
            }

            if(e.PropertyName != nameof(RadioBoxItem.IsSelected))
            {
                return;
            }

            // Unselect on the other items raises IsSelected false and re-enters this handler, and
            // this check ends that second pass.
            if(!senderItem.IsSelected)
            {
                return;
            }

            foreach(var item in Items)
            {
                if(item != senderItem)
                {
                    item.Unselect();
                }
            }

            NotifyOfPropertyChange( nameof(SelectedItem) );
        }
    }
}
