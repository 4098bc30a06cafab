/*
 * Subscription contract in which sinks that handle one shared event type are added or removed one
 * at a time.
 */
using Ralrarex.Common.Communication;
using Ralrarex.Common.Communication.Events;

namespace Ralrarex.Common.EventHandling
{
    public interface IWeakEvent<TMessage> where TMessage : ISharedEvent
    {
        void Add(IHandleEvent<TMessage> sink);
        void Remove(IHandleEvent<TMessage> sink);
    }
}
