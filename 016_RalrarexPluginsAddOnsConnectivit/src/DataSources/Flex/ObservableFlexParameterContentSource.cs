/*
 * Adds nothing to the base parameter source except the table item, kept as a typed property.
 * FlexTreeSourceCollection creates these sources for the device's variables.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Flex
{
    public class ObservableFlexParameterContentSource : ObservableParameterContentSource
    {
        public ObservableFlexParameterContentSource(ParameterItem tableItem, string id, string fullName, ICyclicUpdateSwitch cyclicUpdateSwitch, ISensor sensor, ISensorVariable variable) : base(tableItem, id, fullName, cyclicUpdateSwitch, sensor, variable)
        {
            TableItem = tableItem;
        }

        public ParameterItem TableItem { get;  }
    }
}
