namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface IItemSelectorFilteredItem
    {
        /// <summary>
        /// Returns a value indicating whether the string is accepted or not
        /// </summary>
        bool IsFilterStringAccepted(string filterString);
    }
}
