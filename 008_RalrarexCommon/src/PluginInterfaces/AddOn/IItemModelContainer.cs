/*
 * Holds an item model, typed only as object.
 */
namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    public interface IItemModelContainer
    {
        object ItemModel { get; }
    }
}
