/*
 * Builds a breadcrumb path and a radio list of sub tabs for a parent tab. SetParentTabItem fills
 * RadioBoxVm from the parent's SubTabItems, using each tab itself as the ItemId, and selects the
 * parent's current sub tab. Later selection changes in the radio list set the third path segment,
 * write the choice back to the parent's SelectedSubTabItem and raise SelectedExtensionTabChanged.
 * Subtitles of sub tabs that raise property changes are kept in sync through
 * PropertyChangedDistributor instances, which are disposed when the list is cleared or this view
 * model is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class TabBarExtensionViewModel : PropertyChangedBase,
                                            IDisposable
    {
        public TabBarExtensionViewModel()
        {
        }

        /// <summary>
        /// Null and empty segments are skipped: the segments "Home", null and "Data (D)" give "Home
        /// &gt; Data (D)".
        /// </summary>
        public string Path => string.Join( " > ", _pathItems.Where( item => !string.IsNullOrEmpty( item ) ) );

        public event EventHandler<SelectedTabChangedEventArgs> SelectedExtensionTabChanged;

        /// <summary>
        /// Three fixed segments: callers set the first two, and the radio selection sets the third.
        /// </summary>
        private readonly string[] _pathItems = new string[3];
        private readonly List<PropertyChangedDistributor> _extensionTabItemsPcds = new List<PropertyChangedDistributor>();
        private IHaveSubTabItems _parentTabItem;

        public RadioBoxViewModel RadioBoxVm { get; } = new RadioBoxViewModel();

        public bool ShowExtensionTabItems => RadioBoxVm.Items.Any();

        public void Dispose()
        {
            RadioBoxVm.PropertyChanged -= RadioBoxVm_PropertyChanged;
            RadioBoxVm.Dispose();
            _extensionTabItemsPcds.ForEach( x => x.Dispose() );
            _extensionTabItemsPcds.Clear();
        }

        public void SetFirstPathItem( ITabItem tabItem )
        {
            _pathItems[ 0 ] = CombineWithShortTitle( tabItem );
            NotifyOfPropertyChange( () => Path );
        }

        public void SetSecondPathItem( ITabItem tabItem )
        {
            _pathItems[ 1 ] = CombineWithShortTitle( tabItem );
            NotifyOfPropertyChange( () => Path );
        }

        /// <summary>
        /// Does not raise Path, so the cleared segments appear with the next Path notification.
        /// </summary>
        public void ClearPath()
        {
            _pathItems[ 0 ] = string.Empty;
            _pathItems[ 1 ] = string.Empty;
            _pathItems[ 2 ] = string.Empty;
        }

        public void ClearExtensionTabItems()
        {
            // The selection handler is unhooked here and is only hooked again by
            // SetExtensionTabItems.
            RadioBoxVm.PropertyChanged -= RadioBoxVm_PropertyChanged;
            RadioBoxVm.Items.Clear();
            _extensionTabItemsPcds.ForEach( x => x.Dispose() );
            _extensionTabItemsPcds.Clear();
            NotifyOfPropertyChange( nameof(ShowExtensionTabItems) );
        }

        /// <summary>
        ///     Sets the TabItem as the parent of the extension tab items shown. This will set the selected sub tab item. When
        ///     changing a sub tab the parent will be notified.
        /// </summary>
        public void SetParentTabItem( IHaveSubTabItems parentTabItem )
        {
            // The sub tabs are appended to whatever RadioBoxVm already holds.
            _parentTabItem = parentTabItem;
            SetExtensionTabItems( parentTabItem.SubTabItems );
            // The selection raises SelectedItem in RadioBoxVm, which reaches
            // RadioBoxVm_PropertyChanged because that handler was hooked just before, and the
            // handler fills the third path segment.
            SetSelectedExtensionTabItem( parentTabItem.SelectedSubTabItem );
        }

        private string CombineWithShortTitle( ITabItem tabItem )
        {
            // A tab with a short name gives a segment such as "Settings (S)". A null tab gives
            // null, which Path then skips.
            if(tabItem is IHaveShortDisplayName hasShortDisplayName)
            {
                return tabItem.DisplayName + " (" + hasShortDisplayName.ShortDisplayName + ")";
            }

            return tabItem?.DisplayName;
        }

        private void SetSelectedExtensionTabItem( ITabItem tabItem )
        {
            // The parent is updated before the radio selection and the event listeners see the
            // change. SelectItemById then finds the RadioBoxItem whose ItemId is this tab.
            _parentTabItem.SelectedSubTabItem = tabItem;
            RadioBoxVm.SelectItemById( tabItem );
            SelectedExtensionTabChanged?.Invoke( this, new SelectedTabChangedEventArgs( tabItem, null ) );
        }

        private void SetExtensionTabItems( IEnumerable<ITabItem> tabItems )
        {
            foreach(var item in tabItems)
            {
                var itemToolTip = ( item as IHaveSubTitle )?.SubTitle;
                // The radio list shows the short name when the tab has one and the display name
                // otherwise.
                var itemText = item is IHaveShortDisplayName hasShortDisplayName ? hasShortDisplayName.ShortDisplayName : item.DisplayName;
                var radioBoxItem = new RadioBoxItem( itemText, item ) { SubTitle = itemToolTip };
                RadioBoxVm.Items.Add( radioBoxItem );

                if(item is IHaveSubTitle hasSubTitle &&
                   item is INotifyPropertyChanged npc)
                {
                    var pcd = new PropertyChangedDistributor( npc );
                    // Only SubTitle changes are forwarded, and the lambda updates the radio item
                    // created in this iteration.
                    pcd.Add( nameof(hasSubTitle.SubTitle),
                             () => { radioBoxItem.SubTitle = hasSubTitle.SubTitle; } );
                    _extensionTabItemsPcds.Add( pcd );
                }
            }

            NotifyOfPropertyChange( nameof(ShowExtensionTabItems) );
            // Removing the handler before adding it keeps a single subscription across repeated
            // calls.
            RadioBoxVm.PropertyChanged -= RadioBoxVm_PropertyChanged;
            RadioBoxVm.PropertyChanged += RadioBoxVm_PropertyChanged;
        }

        private void RadioBoxVm_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // RadioBoxViewModel raises only SelectedItem, so each event here is a selection
            // change; ItemId holds the ITabItem set in SetExtensionTabItems.
            var tabItem = RadioBoxVm.SelectedItem.ItemId as ITabItem;
            _pathItems[ 2 ] = CombineWithShortTitle( tabItem );
            NotifyOfPropertyChange( () => Path );
            SetSelectedExtensionTabItem( tabItem );
        }
    }
}
