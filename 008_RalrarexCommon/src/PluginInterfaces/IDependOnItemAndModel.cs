/*
 * Tells whether it is associated with a given item and item model.
 */
namespace Ralrarex.Common.PluginInterfaces
{
    public interface IDependOnItemAndModel
    {
        bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel);
    }
}
