/*
 * Bindable side bar entry with normal and active icons, a label, a tooltip, selection and disabled
 * flags, and an arbitrary UserData object naming what it stands for. When UserData is an IPage,
 * the item subscribes to the page's IsEnabledChanged and mirrors it into IsDisabled until Dispose
 * detaches it. A left-button release on an enabled item awaits the selection action passed to the
 * constructor. The owning side bar uses that action to make this item current.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using Ralrarex.Common.PluginInterfaces.Pages;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class SideBarItemViewModel : PropertyChangedBase,
                                        IDisposable
    {
        private readonly Func<SideBarItemViewModel, Task> _selectionAction;
        private ImageSource _activeIcon;

        private bool _hasSpaceAfter;
        private ImageSource _icon;
        private bool _isDisabled;
        private bool _isSelected;
        private string _label;

        private IPage _pageObject;
        private string _toolTip;

        public SideBarItemViewModel( ImageSource icon, ImageSource activeIcon, string label, object userData, string tooltip, Func<SideBarItemViewModel, Task> selectionAction )
        {
            _selectionAction = selectionAction;
            Icon = icon;
            ActiveIcon = activeIcon;
            Label = label;
            SetUserData( userData );
            // A null tooltip falls back to the label; an empty string is kept as given.
            ToolTip = tooltip ?? label;
        }

        /// <summary>
        /// These setters raise a notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public ImageSource Icon
        {
            get => _icon;
            set
            {
                _icon = value;
                NotifyOfPropertyChange( nameof(Icon) );
            }
        }

        public ImageSource ActiveIcon
        {
            get => _activeIcon;
            set
            {
                _activeIcon = value;
                NotifyOfPropertyChange( nameof(ActiveIcon) );
            }
        }

        public string ToolTip
        {
            get => _toolTip;
            set
            {
                _toolTip = value;
                NotifyOfPropertyChange( () => ToolTip );
            }
        }

        public string Label
        {
            get => _label;
            set
            {
                _label = value;
                NotifyOfPropertyChange( () => Label );
            }
        }

        public object UserData { get; private set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                NotifyOfPropertyChange( () => IsSelected );
            }
        }

        public bool IsDisabled
        {
            get => _isDisabled;
            set
            {
                _isDisabled = value;
                NotifyOfPropertyChange( () => IsDisabled );
            }
        }

        public bool HasSpaceAfter
        {
            get => _hasSpaceAfter;
            set
            {
                _hasSpaceAfter = value;
                NotifyOfPropertyChange( nameof(HasSpaceAfter) );
            }
        }

        public void Dispose()
        {
            DetachEnabledChanged();
        }

        /// <summary>
        /// Disabled items ignore clicks entirely, and buttons other than the left one are ignored
        /// too.
        /// </summary>
        public virtual async Task MouseUp( MouseButtonEventArgs e )
        {
            if(IsDisabled)
            {
                return;
            }
            if(e.ChangedButton == MouseButton.Left)
            {
                await _selectionAction( this );
            }
        }

        /// <summary>
        /// Called only from the constructor, so each item takes at most one page subscription.
        /// </summary>
        private void SetUserData( object userData )
        {
            UserData = userData;
            NotifyOfPropertyChange( () => UserData );
            AttachEnabledChanged( userData );
        }

        /// <summary>
        /// Non-page data leaves _pageObject null and IsDisabled false.
        /// </summary>
        private void AttachEnabledChanged( object value )
        {
            if(!( value is IPage pageObject ))
            {
                return;
            }

            _pageObject = pageObject;
            // The current enabled state is copied before subscribing, so the item starts in step
            // with the page.
            IsDisabled = !_pageObject.IsEnabled;
            _pageObject.IsEnabledChanged += IsEnabledChanged;
        }

        private void DetachEnabledChanged()
        {
            // Items whose UserData was not a page have nothing to detach.
            if(_pageObject == null)
            {
                return;
            }

            _pageObject.IsEnabledChanged -= IsEnabledChanged;
        }

        /// <summary>
        /// Reads the state from the sender rather than from _pageObject, and ignores a sender that
        /// is not an IPage.
        /// </summary>
        private void IsEnabledChanged( object sender, EventArgs e )
        {
            if(!( sender is IPage pageObject ))
            {
                return;
            }

            IsDisabled = !pageObject.IsEnabled;
        }
    }
}
