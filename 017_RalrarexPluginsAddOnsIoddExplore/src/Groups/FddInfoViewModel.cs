/*
 * Shows the name, device ID and supply voltage of the selected Flex device description. This group
 * is offered only next to the Flex library table document.
 */
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    public class FddInfoViewModel : GroupContentViewModelBase
    {
        private FlexDeviceDescription _fdd;

        public string Name => _fdd.Name;

        public string DeviceId => _fdd.DeviceId.ToString();

        /// <summary>
        /// Converts millivolts to volts before formatting, so 24000 becomes 24, followed by " V".
        /// </summary>
        public string DeviceSupplyVoltage => (_fdd.DeviceSupplyMv / 1000d).ToNumberString() + " V";

        public override string DisplayName => "Flex Device Description";

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            // The base update runs for every item, including non-Flex ones.
            base.UpdateCurrentItem(item);
            // A selection that is not a description keeps the last description shown.
            if (!(item?.ItemModel is FlexDeviceDescription fdd))
            {
                return;
            }

            _fdd = fdd;
            Refresh();
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is FlexLibraryTableDocViewModel;
    }
}
