/*
 * Lets the user filter the item selector by protocol. Each ProtocolFilter value is mapped to a
 * wrapped filter whose display name comes from the value's Description attribute and whose name is
 * the enum member name.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector
{
    public enum ProtocolFilter
    {
        [System.ComponentModel.Description("All devices")] All,
        [System.ComponentModel.Description("IO-Link")] IoLink,
        [System.ComponentModel.Description("Flex")] Flex,
    }
    
    public class DeviceLibraryProtocolFilter : IItemFilter<IItemSelectorItemViewModel>
    {
        private readonly IItemFilter<IItemSelectorItemViewModel> _filter;

        public DeviceLibraryProtocolFilter(ProtocolFilter protocolFilter)
        {
            // Only All gets an AllItemsFilter. For example, IoLink becomes a CategoryItemFilter
            // with display name "IO-Link" and name "IoLink".
            if (protocolFilter == ProtocolFilter.All)
            {
                _filter = new AllItemsFilter(EnumUtils.GetDescription(protocolFilter), protocolFilter.ToString());
            }
            else
            {
                _filter = new CategoryItemFilter(EnumUtils.GetDescription(protocolFilter), protocolFilter.ToString());
            }
        }

        /// <summary>
        /// Every member forwards to the wrapped filter chosen in the constructor.
        /// </summary>
        public string Name => _filter.Name;

        public string DisplayName => _filter.DisplayName;

        public bool ShowGroupings => _filter.ShowGroupings;

        public bool Filter(IItemSelectorItemViewModel item) => _filter.Filter(item);
    }
}
