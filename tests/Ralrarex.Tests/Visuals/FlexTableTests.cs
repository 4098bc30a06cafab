using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink.DeviceMenu;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.Flex;
using Xunit;

namespace Ralrarex.Tests.Flex
{
    /// <summary>
    /// The parameter table of the Flex sensor on the ModBus stand-in, built as the Flex table
    /// document builds it: the device's menu from the menu factory, rows made by the Flex item
    /// factory on the sensor's variables (the columns, made of WPF converters, are left to the view).
    /// </summary>
    public partial class FlexSensorTests
    {
        [Fact]
        public async Task The_flex_table_shows_the_variables_read_from_the_device_and_writes_an_edited_one_it_accepts()
        {
            var sensor = await Connect();
            var factory = new FlexTableItemFactory(new FlexTableVariableProvider(sensor), sensor, null, new NullChangeTrackerManager(),
                _notifications, null, null);
            var table = (CompositeItemViewModel)new IolDeviceMenuFactory().CreateMenu(sensor).DefaultParameterMenu.Parameters
                .SelectMany(p => factory.Create(p)).Single();
            await table.ReadFromDeviceAsync();
            var rows = table.VisibleChildren.OfType<ParameterViewModel>().ToDictionary(r => r.Name);

            Assert.Equal("PWBPM1", rows["ProductId"].ValueEditor.DisplayedValue);
            var damping = (ValueEditorViewModel)rows["DampingTimeMS"].ValueEditor;
            Assert.Equal("100", damping.DisplayedValue);

            damping.DisplayedValue = "1500";
            Assert.NotNull(damping.Error);
            damping.DisplayedValue = "250";
            rows["DampingTimeMS"].WriteToDevice();
            Assert.Equal(250, _device.HoldingRegisters[DampingRegister]);
        }
    }
}
