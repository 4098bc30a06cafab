/*
 * Lets a lock toggle control show and drive whichever tab item is connected, as long as that tab
 * supports locking; other tabs leave the control hidden. Connect moves the subscription to the new
 * lockable's change event and refreshes all three bound properties. Each later change event
 * refreshes the state and the tooltip.
 */
using System;
using Ralrarex.Common.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface ILockable
    {
        bool IsLocked { get; }

        string LockExplanation { get; }

        event EventHandler IsLockedChanged;

        void Lock();

        void Unlock();
    }

    public class LockViewModel : PropertyChangedBase, IDisposable
    {
        private ILockable _lockable;

        public bool IsVisible => _lockable != null;

        public bool IsActive => _lockable?.IsLocked ?? false;

        /// <summary>
        /// The lockable's own explanation takes precedence; only a null explanation falls back to a
        /// click hint that depends on the lock state.
        /// </summary>
        public string Tooltip => _lockable?.LockExplanation ?? (IsActive ? "Click to unlock" : "Click to lock");

        public void Dispose()
        {
            if (_lockable != null)
                _lockable.IsLockedChanged -= Lockable_IsLockedChanged;
        }

        /// <summary>
        /// A tab that is not lockable, or null, detaches from the previous lockable and hides the
        /// control.
        /// </summary>
        public void Connect(ITabItem tabItem)
        {
            if (_lockable != null)
                _lockable.IsLockedChanged -= Lockable_IsLockedChanged;

            _lockable = tabItem as ILockable;

            if (_lockable != null)
                _lockable.IsLockedChanged += Lockable_IsLockedChanged;

            NotifyOfPropertyChange(() => IsVisible);
            NotifyOfPropertyChange(() => IsActive);
            NotifyOfPropertyChange(() => Tooltip);
        }

        public void Toggle()
        {
            if (IsActive)
                Unlock();
            else
                Lock();
        }

        public void Lock()
        {
            _lockable?.Lock();
        }

        public void Unlock()
        {
            _lockable?.Unlock();
        }

        private void Lockable_IsLockedChanged(object sender, EventArgs e)
        {
            NotifyOfPropertyChange(() => IsActive);
            NotifyOfPropertyChange(() => Tooltip);
        }
    }
}
