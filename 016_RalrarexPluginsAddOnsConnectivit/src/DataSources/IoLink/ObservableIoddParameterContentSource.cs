/*
 * Adds nothing to the base parameter source except the table item, kept as a typed property of
 * type IParameterViewModel rather than ParameterItem.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.IoLink
{
    public class ObservableIoddParameterContentSource : ObservableParameterContentSource
    {
        public ObservableIoddParameterContentSource(IParameterViewModel tableItem, string id, string fullName, ICyclicUpdateSwitch cyclicUpdateSwitch, ISensor sensor, ISensorVariable variable) : base(tableItem, id, fullName, cyclicUpdateSwitch, sensor, variable)
        {
            TableItem = tableItem;
        }

        public IParameterViewModel TableItem { get;  }
    }
}
