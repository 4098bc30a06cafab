/*
 * Drives the IO-Link parameter table against a SensorOnStandIn device with a few parameter indexes
 * preset. Each test gets a fresh device, a ChangeTracker and a TabbedIoddViewModel that the
 * generic IODD handler builds for the Specialist menu set. The cases read values into rows, edit
 * them through value editors, write them back and compare the device's bytes. They also check that
 * bad input is refused, that some cells are read-only, that a conditional menu hides after a
 * refresh, that a boolean editor takes a value, and that pinning fills Favorites.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Caliburn.Micro;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Devices.IoLink.DeviceMenu;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Notifications;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;
using Ralrarex.Visuals.Utils;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// The parameter table of the test device (Import/TestDevice-IODD1.1.xml) on the master
    /// stand-in, built as the program builds it: its menus from the IODD's user interface, its
    /// rows on the sensor's variables, values read from and written to the device.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class IoLinkTableTests : IDisposable
    {
        /// <summary>
        /// The presets are big-endian. Index 64 holds 0x01F4 and shows as 500 for Setpoint, and 65
        /// holds 0xFFEC and shows as -20 for Offset. Index 71 shows as 2Ah, and 80 set to 1 keeps
        /// the Advanced menu visible. Index 70 gets the float 1.5 with BitConverter's bytes
        /// reversed.
        /// </summary>
        private readonly SensorOnStandIn _setup = new SensorOnStandIn(
            (64, new byte[] { 0x01, 0xF4 }),
            (65, new byte[] { 0xFF, 0xEC }),
            (71, new byte[] { 0x2A }),
            (80, new byte[] { 1 }),
            (70, BitConverter.GetBytes(1.5f).Reverse().ToArray()));

        /// <summary>
        /// The table is handed this tracker, so a locally changed editor shows up in
        /// ChangedParameters until it is written.
        /// </summary>
        private readonly ChangeTracker _changes = new ChangeTracker();
        private readonly TabbedIoddViewModel _table;

        public IoLinkTableTests()
        {
            var configuration = new ConfigurationService(new DefaultPathConfiguration(), new ConfigNamingConvention(), null);
            var handler = new GenericIoddViewModelHandler(new PinningService(configuration), new IoddStandardValues(),
                new TreeViewExpansionReminder(configuration), new SensorVariableFactory(), new NotificationService(new EventAggregator()),
                null, new IolDeviceMenuFactory(), null, Array.Empty<IDeviceTableContextItemProvider>());
            _table = (TabbedIoddViewModel)handler.CreateForDevice(_setup.Sensor, MenuSet.Specialist, _changes);
        }

        public void Dispose()
        {
            _table.Dispose();
            _setup.Dispose();
        }

        [Fact]
        public void The_table_shows_the_menus_of_the_role_with_the_values_read_from_the_device_and_writes_an_edited_one()
        {
            // Tabs whose names start with PD are left out, so only the menu tabs are compared.
            Assert.Equal(new[] { "Identification", "Parameter", "Observation", "Events", "Favorites" },
                _table.TabBarViewModel.Tabs.Select(t => t.TabItem.DisplayName).Where(n => !n.StartsWith("PD")));
            var parameters = Rows("Parameter");
            Assert.Equal("500", Value(parameters, "Setpoint").DisplayedValue);
            Assert.Equal("-20", Value(parameters, "Offset").DisplayedValue);
            Assert.Equal("2Ah", Value(parameters, "Outputs").DisplayedValue);
            Assert.Equal("4.00", Value(parameters, "Scale").DisplayedValue);

            var setpoint = (ValueEditorViewModel)Value(parameters, "Setpoint");
            // The edit has to wait for the tracker's subscription; without the wait the change
            // could miss ChangedParameters and the single-change assertion would fail.
            WaitUntilTracked(setpoint);
            setpoint.DisplayedValue = "750";
            Assert.Equal(ItemState.LocallyChanged, setpoint.State);
            Assert.Single(_changes.ChangedParameters);
            parameters.OfType<ParameterViewModel>().Single(p => p.Name == "Setpoint").WriteToDevice();

            // 750 is 0x02EE, written big-endian to index 64; once written, the editor is back in
            // sync and the tracker is empty.
            Assert.Equal(new byte[] { 0x02, 0xEE }, _setup.Device.ReadParameter(64, 0, 2));
            Assert.Equal(ItemState.SyncWithDevice, setpoint.State);
            Assert.Empty(_changes.ChangedParameters);
        }

        [Fact]
        public void A_value_out_of_range_or_not_a_number_is_refused_and_the_device_keeps_its_own()
        {
            var parameters = Rows("Parameter");
            var offset = (ValueEditorViewModel)Value(parameters, "Offset");
            var setpoint = (ValueEditorViewModel)Value(parameters, "Setpoint");

            // 600 only has to produce some error; 1.5, 5 and "ten" produce the conversion, range
            // and parse messages.
            offset.DisplayedValue = "600";
            Assert.NotNull(offset.Error);
            offset.DisplayedValue = "1.5";
            Assert.Equal("Error converting value!", offset.Error);
            setpoint.DisplayedValue = "5";
            Assert.Equal("Value out of range", setpoint.Error);
            setpoint.DisplayedValue = "ten";
            Assert.Equal("Cannot convert value!", setpoint.Error);

            // Refused input never counts as a change, and writing the Offset row leaves the
            // device's 0xFFEC in place.
            Assert.Empty(_changes.ChangedParameters);
            parameters.OfType<ParameterViewModel>().Single(p => p.Name == "Offset").WriteToDevice();
            Assert.Equal(new byte[] { 0xFF, 0xEC }, _setup.Device.ReadParameter(65, 0, 2));
        }

        [Fact]
        public void A_read_only_variable_and_one_the_menu_restricts_to_reading_get_a_read_only_cell()
        {
            var observation = Rows("Observation");

            // The same Setpoint variable gets a plain cell in Observation but stays editable in
            // Parameter.
            Assert.IsNotAssignableFrom<ValueEditorViewModel>(Value(observation, "Gain"));
            Assert.IsNotAssignableFrom<ValueEditorViewModel>(Value(observation, "Setpoint"));
            Assert.Equal("500", Value(observation, "Setpoint").DisplayedValue);
            Assert.IsAssignableFrom<ValueEditorViewModel>(Value(Rows("Parameter"), "Setpoint"));
        }

        [Fact]
        public void After_the_device_changes_a_refresh_shows_its_values_and_hides_the_menu_its_condition_no_longer_meets()
        {
            var menu = _table.Menus.OfType<MenuViewModel>().Single(m => m.Name == "Parameter");
            var parameters = Rows("Parameter");
            var advanced = parameters.OfType<MenuViewModel>().Single(m => m.Name == "Advanced");
            Assert.True(advanced.IsVisible);

            // Setpoint becomes 10 and index 80 drops to 0; refreshing the menu re-reads both
            // values and hides Advanced.
            _setup.Device.WriteParameter(64, 0, new byte[] { 0x00, 0x0A });
            _setup.Device.WriteParameter(80, 0, new byte[] { 0 });
            menu.ReadFromDeviceAsync().GetAwaiter().GetResult();

            Assert.Equal("10", Value(parameters, "Setpoint").DisplayedValue);
            Assert.False(advanced.IsVisible);
        }

        [Fact]
        public void A_yes_no_value_set_on_an_editor_showing_zero_and_one_is_taken()
        {
            var enable = _setup.Sensor.IoddExt.Variables.GetVariable<ISensorVariable<bool?>>("V_Enable");
            // This format shows the boolean as 0 and 1; setting false must still pass validation
            // and mark the editor as locally changed.
            var editor = new BooleanViewModel(enable, new BooleanNumberDisplayFormatHandler());

            editor.Value = false;

            Assert.Null(editor.Error);
            Assert.False(editor.Value);
            Assert.Equal(ItemState.LocallyChanged, editor.State);
        }

        [Fact]
        public void After_the_role_is_chosen_again_a_pinned_row_shows_in_the_favorites()
        {
            _table.MenuSet = MenuSet.Specialist;

            var setpoint = Rows("Parameter").OfType<ParameterViewModel>().Single(p => p.Name == "Setpoint");
            // Pin is called once here to pin the row, and the same call in finally reverses it.
            setpoint.Pin();
            try
            {
                Assert.Contains(Rows("Favorites"), r => r is ParameterViewModel p && p.Name == "Setpoint");
            }
            finally
            {
                // The pins are stored, so the row is unpinned again for the other cases.
                setpoint.Pin();
            }
        }

        /// <summary>
        /// Only the visible children count as rows, so rows under hidden menus are left out.
        /// </summary>
        private IItemViewModel[] Rows(string tab)
        {
            var menu = (ICompositeItemViewModel)_table.TabBarViewModel.Tabs.Single(t => t.TabItem.DisplayName == tab).TabItem;
            return menu.VisibleChildren.ToArray();
        }

        /// <summary>
        /// Off a UI thread, Caliburn.Micro runs OnUIThreadAsync on the thread pool, so the tracker
        /// subscribes to an editor a moment after the table is built; on the UI thread it does so at once.
        /// </summary>
        private void WaitUntilTracked(ValueViewModel editor)
        {
            // Reads the private backing field of Caliburn.Micro's PropertyChanged event to list
            // its subscribers.
            var field = typeof(PropertyChangedBase).GetField(nameof(PropertyChangedBase.PropertyChanged), BindingFlags.Instance | BindingFlags.NonPublic);
            // Polls for up to 5000 ms until one handler targets the tracker, and fails if none
            // ever does.
            Assert.True(SpinWait.SpinUntil(() => (field.GetValue(editor) as Delegate)?.GetInvocationList().Any(d => d.Target == _changes) == true, 5000));
        }

        private static ValueViewModel Value(IItemViewModel[] rows, string name)
        {
            return rows.OfType<ParameterViewModel>().Single(p => p.Name == name).ValueEditor;
        }
    }
}
