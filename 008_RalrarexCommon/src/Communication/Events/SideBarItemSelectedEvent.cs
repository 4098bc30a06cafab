namespace Ralrarex.Common.Communication.Events
{
    /// <summary>
    /// Published by the side bar when an item is selected; SelectedItem is the item's user data (a
    /// page or a module), which the main screen changes to.
    /// </summary>
    public class SideBarItemSelectedEvent
    {
        public SideBarItemSelectedEvent(object selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public object SelectedItem { get; }
    }
}
