namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    /// <summary>
    /// An item selector entry with a typed model; a change of ItemModel is announced as a property
    /// change, and the selector then publishes the selection again.
    /// </summary>
    public interface IItemSelectorItemWithModelViewModel<out T> : IItemSelectorItemViewModel
    {
        new T ItemModel { get; }
    }
}
