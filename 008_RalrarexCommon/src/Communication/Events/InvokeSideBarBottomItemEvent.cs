namespace Ralrarex.Common.Communication.Events
{
    /// <summary>
    /// Asks the side bar to invoke the bottom item (a command) with this id.
    /// </summary>
    public class InvokeSideBarBottomItemEvent
    {
        public InvokeSideBarBottomItemEvent(string itemId)
        {
            ItemId = itemId;
        }

        public string ItemId { get; }
    }
}
