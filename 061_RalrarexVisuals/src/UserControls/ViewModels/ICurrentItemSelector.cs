/*
 * Holds the current item selector, which can be null and can be replaced.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface ICurrentItemSelector
    {
        IItemSelector? ItemSelector { get; set; }
    }
}
