using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Tests.Common
{
    /// <summary>
    /// The item a group or document is shown for, as the item selector hands it on.
    /// </summary>
    internal sealed class Selected(object itemModel) : IItemModelContainer
    {
        public object ItemModel { get; } = itemModel;
    }
}
