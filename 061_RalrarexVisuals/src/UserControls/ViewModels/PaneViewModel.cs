/*
 * Wraps one piece of content in a collapsible pane that offers an expanded title and three
 * collapsed titles for binding. The collapse state lives in an owned PaneCollapseButtonViewModel.
 * The pane listens to that view model's property changes and re-raises IsCollapsed. When the
 * content is a group view model, the pane activates the group's inner content on expand and
 * deactivates it on collapse. Dispose removes the subscription taken in the constructor.
 */
using System;
using Ralrarex.Common.Interfaces;
using Caliburn.Micro;
using Nito.AsyncEx;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class PaneViewModel<T> : PropertyChangedBase,
                                    IPaneViewModel
    {
        private string _collapsedBottomTitle;
        private string _collapsedCenterTitle;
        private string _collapsedCenterTitleTooltip;
        private string _collapsedTopTitle;

        public PaneViewModel()
        {
            CollapseButtonVm.PropertyChanged += CollapseButtonVm_PropertyChanged;
        }

        private T _content;

        public T Content
        {
            get => _content;
            set
            {
                Set( ref _content, value );
                // HasContent is computed from the field, so it is re-raised on every assignment,
                // even when Set found the value unchanged.
                NotifyOfPropertyChange( () => HasContent );
            }
        }

        public PaneCollapseButtonViewModel CollapseButtonVm { get; } = new PaneCollapseButtonViewModel();

        private string _expandedTitle;
        private bool _isVisible = true;

        public bool IsVisible
        {
            get => _isVisible;
            set => Set( ref _isVisible, value );
        }

        public virtual bool HasContent => _content != null;

        public string ExpandedTitle
        {
            get => _expandedTitle;
            set => Set( ref _expandedTitle, value );
        }

        public string CollapsedTopTitle
        {
            get => _collapsedTopTitle;
            set => Set( ref _collapsedTopTitle, value );
        }

        public string CollapsedCenterTitle
        {
            get => _collapsedCenterTitle;
            set => Set( ref _collapsedCenterTitle, value );
        }

        public string CollapsedCenterTitleTooltip
        {
            get => _collapsedCenterTitleTooltip;
            set => Set( ref _collapsedCenterTitleTooltip, value );
        }

        public string CollapsedBottomTitle
        {
            get => _collapsedBottomTitle;
            set => Set( ref _collapsedBottomTitle, value );
        }

        /// <summary>
        /// Has no backing field: reads and writes go straight to CollapseButtonVm, and the change
        /// notification for this property comes back through CollapseButtonVm_PropertyChanged.
        /// </summary>
        public bool IsCollapsed
        {
            get => CollapseButtonVm.IsCollapsed;
            set => CollapseButtonVm.IsCollapsed = value;
        }

        public virtual void Dispose()
        {
            CollapseButtonVm.PropertyChanged -= CollapseButtonVm_PropertyChanged;
        }

        /// <summary>
        /// Setting Content through the property also raises HasContent, which then reads false for
        /// reference types.
        /// </summary>
        public void Clear()
        {
            Content = default;
            ExpandedTitle = null;
            CollapsedTopTitle = null;
            CollapsedCenterTitle = null;
            CollapsedBottomTitle = null;
        }

        private void OnCollapseButtonVmIsCollapsedChanged()
        {
            NotifyOfPropertyChange( () => IsCollapsed );

            // AsyncContext.Run blocks the calling thread until the awaited activation or
            // deactivation finishes, so the handler that triggered this returns only after the
            // inner content has switched state.
            AsyncContext.Run( async () =>
            {
                var content = Content;
                if(content is IGroupViewModel groupViewModel)
                {
                    // Expanding activates the group's inner content when that content supports
                    // activation.
                    if(!CollapseButtonVm.IsCollapsed &&
                       groupViewModel.GenericContent is IActivate activatable)
                    {
                        await activatable.ActivateAsync();
                    }

                    if(CollapseButtonVm.IsCollapsed &&
                       groupViewModel.GenericContent is IDeactivate deactivatable)
                    {
                        // The false argument deactivates the content without closing it, so the
                        // next expand can activate it again.
                        await deactivatable.DeactivateAsync( false );
                    }
                }
            } );
        }

        private void CollapseButtonVm_PropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs args )
        {
            // Other property changes on the button view model are ignored, so they never trigger
            // activation work.
            if(args.PropertyName == nameof(PaneCollapseButtonViewModel.IsCollapsed))
            {
                OnCollapseButtonVmIsCollapsedChanged();
            }
        }
    }
}
