/*
 * Passes every argument unchanged to the base parameter source and also exposes the ParameterItem
 * it was built from, so table-related code can reach it.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.J1939
{
    public class ObservableJ1939ParameterContentSource(
        ParameterItem tableItem,
        string id,
        string fullName,
        ICyclicUpdateSwitch cyclicUpdateSwitch,
        ISensor sensor,
        ISensorVariable variable
    ) : ObservableParameterContentSource(tableItem, id, fullName, cyclicUpdateSwitch, sensor, variable)
    {
        public ParameterItem TableItem { get; } = tableItem;
    }
}
