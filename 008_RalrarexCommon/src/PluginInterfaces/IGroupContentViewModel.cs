/*
 * Caliburn.Micro screen for one group's content that depends on the selected item, shows help tips
 * and has an associated condition. It carries layout hints (sorting index, alternative pane,
 * bottom placement, a first-collapse flag) and decides through IsGroupAssociatedWith whether it
 * belongs to an item container and document.
 */
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Sampling;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Common.PluginInterfaces
{
    public interface IGroupContentViewModel : IScreen, IDependOnSelectedItem, IHaveHelpTip, IHaveHelpTipService, IHaveAssociatedCondition
    {
        int SortingIndex { get; }
        bool IsOnAlternativePane { get; }
        bool IsOnBottom { get; }
        bool WasFirstTimeCollapsed { get; set; }

        bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc);
    }
}
