namespace Ralrarex.Common.Communication.Events
{
    /// <summary>
    /// Marks a message that view models share through the event aggregator or a weak event.
    /// </summary>
    public interface ISharedEvent
    {
    }
}
