/*
 * Holds event handlers through weak references, so being registered does not keep a handler alive,
 * and delivers each raised message to every registered handler that is still alive. Add, Remove
 * and Raise all run under one lock. Each of them collects the entries to drop in _remove while
 * walking _store, then removes them after the walk, because a List cannot change during its own
 * foreach.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Communication;
using Ralrarex.Common.Communication.Events;

namespace Ralrarex.Common.EventHandling
{
    public sealed class WeakEvent<TMessage> : IWeakEvent<TMessage>
        where TMessage : ISharedEvent
    {
        /// <summary>
        /// Scratch list of entries to drop; every method empties it before leaving the lock.
        /// </summary>
        private readonly List<WeakReference<IHandleEvent<TMessage>>> _remove = new List<WeakReference<IHandleEvent<TMessage>>>();
        private readonly List<WeakReference<IHandleEvent<TMessage>>> _store = new List<WeakReference<IHandleEvent<TMessage>>>();
        private readonly object _syncRoot = new object();

        public void Add(IHandleEvent<TMessage> sink)
        {
            lock (_syncRoot)
            {
                foreach (var weakReference in _store)
                {
                    IHandleEvent<TMessage> target;
                    var targetExists = weakReference.TryGetTarget(out target);
                    var equalsSink = ReferenceEquals(target, sink);
                    // Only a live entry for the same instance counts as a duplicate; a dead entry
                    // does not block registration.
                    if (targetExists && equalsSink)
                        throw new InvalidOperationException("Duplicate event registration!");
                }
                _store.Add(new WeakReference<IHandleEvent<TMessage>>(sink));
                // When Add runs from a handler inside Raise on the same thread, this also drops
                // the dead entries Raise has gathered so far.
                _remove.ForEach(weakReference => _store.Remove(weakReference));
                _remove.Clear();
            }
        }

        public void Remove(IHandleEvent<TMessage> sink)
        {
            lock (_syncRoot)
            {
                foreach (var weakReference in _store)
                {
                    IHandleEvent<TMessage> target;
                    var targetDoesNotExistOrHasBeenGarbageCollected = !weakReference.TryGetTarget(out target);
                    var equalsSink = ReferenceEquals(target, sink);
                    // An entry is dropped if its target is gone or is this sink, so Remove also
                    // prunes dead handlers.
                    if (!targetDoesNotExistOrHasBeenGarbageCollected && !equalsSink) continue;
                    
                    _remove.Add(weakReference);
                }
                _remove.ForEach(weakReference => _store.Remove(weakReference));
                _remove.Clear();
            }
        }

        public void Raise(TMessage message)
        {
            // Handlers run while the lock is held. A handler that calls Add or Remove on this
            // event re-enters the lock on the same thread and may change the store, so this loop
            // walks a copy of it.
            lock (_syncRoot)
            {
                foreach (var weakReference in _store.ToArray())
                {
                    IHandleEvent<TMessage> target;
                    var targetDoesNotExistOrHasBeenGarbageCollected = !weakReference.TryGetTarget(out target);
                    // Dead entries are queued for removal instead of being called.
                    if (targetDoesNotExistOrHasBeenGarbageCollected)
                    {
                        _remove.Add(weakReference);
                        continue;
                    }
                    target.Handle(message);
                }
                _remove.ForEach(weakReference => _store.Remove(weakReference));
                _remove.Clear();
            }
        }
    }
}
