namespace Ralrarex.Common.Communication
{
    /// <summary>
    /// A sink of one kind of shared event, added to a <see cref="EventHandling.WeakEvent{TMessage}"/>.
    /// </summary>
    public interface IHandleEvent<in TMessage>
    {
        void Handle(TMessage message);
    }
}
