using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Common.Utils.Associate
{
    /// <summary>
    /// The condition of a group that belongs to no item.
    /// </summary>
    public class NotAssociatedCondition : IAssociatedCondition
    {
        public bool Evaluate(IItemModelContainer item, object parentViewModel) => false;
    }
}
