/*
 * View model for a collapsible side bar with a top list of page items and a bottom list filled
 * from a factory. AddTopItem renders icons in two brushes, caches them in the resource manager and
 * wires each item's click back into SetCurrentItem. SetCurrentItem marks the clicked item
 * selected, clears the rest and publishes a SideBarItemSelectedEvent carrying its UserData.
 * Collapse state is read from an ICollapsedStateHandler at construction and written back whenever
 * the collapse button reports a change. An InvokeSideBarBottomItemEvent, received on the UI
 * thread, runs a bottom command item chosen by its Id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Resources;
using Caliburn.Micro;

#nullable enable
namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class SideBarViewModel : PropertyChangedBase,
                                    IHandle<InvokeSideBarBottomItemEvent>
    {
        private readonly ObservableCollection<SideBarItemViewModel> _bottomItems = new ObservableCollection<SideBarItemViewModel>();
        /// <summary>
        /// Brush for the normal icon of each top item; _brush1 renders the active icon.
        /// </summary>
        private readonly Brush _brush0;
        private readonly Brush _brush1;
        private readonly ICollapsedStateHandler _collapsedStateHandler;

        private readonly IEventAggregator _eventAggregator;
        private readonly IResourceManager _resourceManager;
        private readonly ObservableCollection<SideBarItemViewModel> _topItems = new ObservableCollection<SideBarItemViewModel>();
        private string _collapsedTitle;

        private string _expandedTitle;

        private SideBarItemViewModel? _selectedItem;

        public SideBarViewModel( IEventAggregator eventAggregator,
                                 IResourceManager resourceManager,
                                 ICollapsedStateHandler collapsedStateHandler,
                                 Brush brush0,
                                 Brush brush1,
                                 Func<IEnumerable<SideBarItemViewModel>> sideBarBottomItemFactory )
        {
            _eventAggregator = eventAggregator;
            _resourceManager = resourceManager;
            _collapsedStateHandler = collapsedStateHandler;
            _brush0 = brush0;
            _brush1 = brush1;
            // The saved state is applied before the PropertyChanged handler is attached, so
            // restoring it does not immediately write it back to the handler.
            IsCollapsed = collapsedStateHandler.GetCollapsedState();
            CollapseButtonVm.PropertyChanged += CollapseButtonVm_PropertyChanged;
            // The read-only wrappers expose the lists to bindings, while adding and clearing stay
            // inside this class.
            TopItems = new ReadOnlyObservableCollection<SideBarItemViewModel>( _topItems );
            BottomItems = new ReadOnlyObservableCollection<SideBarItemViewModel>( _bottomItems );
            if(sideBarBottomItemFactory != null)
            {
                foreach(var item in sideBarBottomItemFactory.Invoke())
                {
                    _bottomItems.Add( item );
                }
            }
            // Messages are then handled on the UI thread, so HandleAsync can work on BottomItems
            // directly.
            eventAggregator.SubscribeOnUIThread( this );
        }

        public PaneCollapseButtonViewModel CollapseButtonVm { get; } = new PaneCollapseButtonViewModel();

        public ReadOnlyObservableCollection<SideBarItemViewModel> TopItems { get; }

        public ReadOnlyObservableCollection<SideBarItemViewModel> BottomItems { get; }

        public string ExpandedTitle
        {
            get => _expandedTitle;
            set
            {
                _expandedTitle = value;
                NotifyOfPropertyChange( nameof(ExpandedTitle) );
            }
        }

        public string CollapsedTitle
        {
            get => _collapsedTitle;
            set
            {
                _collapsedTitle = value;
                NotifyOfPropertyChange( nameof(CollapsedTitle) );
            }
        }

        public bool IsCollapsed
        {
            get => CollapseButtonVm.IsCollapsed;
            set
            {
                CollapseButtonVm.IsCollapsed = value;
                NotifyOfPropertyChange( () => IsCollapsed );
            }
        }

        public SideBarItemViewModel? SelectedItem => _selectedItem;

        public Task HandleAsync( InvokeSideBarBottomItemEvent message, CancellationToken cancellationToken )
        {
            // Only command items are searched, and their Id is compared with ordinal string
            // equality; when no item matches, nothing happens.
            BottomItems.OfType<SideBarCommandItemViewModel>().FirstOrDefault( item => item.Id == message.ItemId )?.Invoke();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The same item gets two cached images, keyed by (item, _brush0) and (item, _brush1). Its
        /// click action calls SetCurrentItem with fireSelectionEvent left true.
        /// </summary>
        public void AddTopItem( object item, string label, string tooltip, IconSource icon )
        {
            var originalIcon = GetIcon( icon, item, _brush0 );
            var activeIcon = GetIcon( icon, item, _brush1 );
            var itemVm = new SideBarItemViewModel( originalIcon,
                                                   activeIcon,
                                                   label,
                                                   item,
                                                   tooltip,
                                                   i => SetCurrentItem( i ) );

            _topItems.Add( itemVm );
        }

        public void ClearTopItems()
        {
            foreach(var item in _topItems)
            {
                // Disposing each item first releases its page subscription before the list is
                // emptied.
                item.Dispose();
            }

            _topItems.Clear();
        }

        public SideBarItemViewModel? FindItemViewModelByItemData( object userData )
        {
            foreach(var item in TopItems)
            {
                // Matches by reference rather than Equals, so userData must be the same object
                // that was passed to AddTopItem.
                if(item?.UserData == userData)
                {
                    return item;
                }
            }

            return null;
        }

        public async Task SelectItemFromUserData( object userData, bool fireSelectionEvent = true )
        {
            var item = FindItemViewModelByItemData( userData );
            await SetCurrentItem( item, fireSelectionEvent );
        }

        public async Task SetCurrentItem( SideBarItemViewModel? item, bool fireSelectionEvent = true )
        {
            // Selecting the current item again returns here without publishing anything.
            if(_selectedItem == item)
            {
                return;
            }

            // An item not in TopItems, including null, leaves the selection unchanged. For
            // example, with items A, B and C and A selected, passing B sets B.IsSelected to true
            // and A and C to false, raises SelectedItem and publishes B's UserData.
            if(TopItems.Contains( item ))
            {
                foreach(var i in TopItems)
                {
                    if(i == item)
                    {
                        _selectedItem = item;
                        _selectedItem.IsSelected = true;
                        NotifyOfPropertyChange( () => SelectedItem );
                    }
                    else
                    {
                        i.IsSelected = false;
                    }
                }

                if(fireSelectionEvent)
                {
                    // PublishOnCurrentThreadAsync runs the handlers on the caller's thread and is
                    // awaited before this method returns.
                    await _eventAggregator.PublishOnCurrentThreadAsync( new SideBarItemSelectedEvent( _selectedItem.UserData ) );
                }
            }
        }

        private void CollapseButtonVm_PropertyChanged( object sender, PropertyChangedEventArgs args )
        {
            if(args.PropertyName == nameof(PaneCollapseButtonViewModel.IsCollapsed))
            {
                // Persists every reported change, including changes made through the IsCollapsed
                // setter.
                _collapsedStateHandler.SetCollapsedState( IsCollapsed );
                NotifyOfPropertyChange( () => IsCollapsed );
            }
        }

        private ImageSource? GetIcon( IconSource? originalIcon, object pageOrModule, Brush? iconBrush )
        {
            // Tuple compares its parts with Equals, so the same object and brush find the same
            // cached image.
            var key = new Tuple<object, Brush?>( pageOrModule, iconBrush );
            var icon = _resourceManager.GetDynamicResource( key );
            // On a cache miss with both an icon and a brush available, the image is regenerated
            // and stored. Otherwise the cached value is returned, or null when that value is not
            // an ImageSource.
            if(icon == null && originalIcon != null && iconBrush != null)
            {
                originalIcon.ResetImageSource();
                icon = originalIcon.GetImageSource( iconBrush, 0f, Brushes.Transparent );
                _resourceManager.AddDynamicResource( key, icon );
            }

            return icon as ImageSource;
        }
    }
}
#nullable restore
