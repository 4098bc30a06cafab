/*
 * A lockable object with an explanation text and an event tied to changes of its lock state.
 */
using System;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface ILockable
    {
        event EventHandler? IsLockedChanged;
        public bool IsLocked { get; }
        public string LockExplanation { get; }
        public void Lock();
        public void Unlock();
    }
}
