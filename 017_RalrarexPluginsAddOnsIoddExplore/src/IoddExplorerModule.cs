/*
 * Defines the "Device Library" module, first by sorting index and marked essential, which uses the
 * shared item selector builder and takes its icon from the add-on's resource dictionary.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;

namespace Ralrarex.Plugins.AddOns.IoddExplorer
{
    public class IoddExplorerModule : ModuleWithItemSelectorBase
    {
        public override string ModuleDisplayName { get; } = "Device Library";
        public override string ModuleId { get; } = "IODDEXPLORER";
        public override int SortingIndex { get; } = 1;
        public override bool IsEssentialModule { get; } = true;

        public IoddExplorerModule(ItemSelectorBuilder itemSelectorBuilder, IResourceManager rm)
        {
            ItemSelectorBuilder = itemSelectorBuilder;
            // The dictionary name IoddExplorerPlugin matches the name the plugin gives its
            // dictionary in GetResources.
            ModuleIcon = rm.GetResource<IconSource>("IoddExplorerPlugin", "Icon_IoddExplorer");
        }

        public override void OnInitializeItemSelector()
        {
        }
    }
}
