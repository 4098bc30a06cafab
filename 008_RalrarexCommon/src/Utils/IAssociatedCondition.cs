/*
 * Evaluates a condition for an item model container within a parent view model.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Common.Utils
{
    public interface IAssociatedCondition
    {
        bool Evaluate(IItemModelContainer item, object parentViewModel);
    }
}
