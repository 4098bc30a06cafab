using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.Devices.IoLink.DeviceMenu;
using Ralrarex.Common.Notifications;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.J1939;
using Xunit;

namespace Ralrarex.Tests.J1939
{
    /// <summary>
    /// The parameter table of the R600V stand-in node, built as the J1939 table document builds
    /// it: the device's menu from the menu factory, rows made by the J1939 item factory on the
    /// device's SPN parameters, read and written with DM14/DM15 (the columns, made of WPF converters,
    /// are left to the view).
    /// </summary>
    public sealed partial class J1939Tests
    {
        [Fact]
        public async Task The_j1939_table_shows_the_spn_parameters_read_from_the_node_and_writes_an_edited_one()
        {
            var node = R600V();
            node.Memory[517100] = new byte[] { 0x34, 0x12 };
            var (_, _, device) = await Connect(node);
            var factory = new J1939TableItemFactory(new SignalAdaptingTableVariableProvider(device.Variables, device.GetSignals()), device, null,
                new NullChangeTrackerManager(), new NotificationService(new EventAggregator()), null, null);
            var table = (ICompositeItemViewModel)new IolDeviceMenuFactory().CreateMenu(device).DefaultParameterMenu.Parameters
                .SelectMany(p => factory.Create(p)).Single();
            var rows = table.VisibleChildren.OfType<ParameterViewModel>().ToDictionary(r => r.Name);
            Assert.Equal(device.Variables.Select(v => v.Item.Name), rows.Keys);

            await rows["Setpoint"].ReadFromDeviceAsync();
            var setpoint = (ValueEditorViewModel)rows["Setpoint"].ValueEditor;
            Assert.Equal("4660", setpoint.DisplayedValue);

            setpoint.DisplayedValue = "22136";
            rows["Setpoint"].WriteToDevice();
            Assert.Equal(new byte[] { 0x78, 0x56 }, node.Memory[517100]);
        }
    }
}
