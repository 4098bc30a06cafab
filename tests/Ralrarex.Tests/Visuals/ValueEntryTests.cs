using System;
using System.Linq;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// Values as the user enters them in the boxes and table cells: turned into the raw value that
    /// goes to the device.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class ValueEntryTests
    {
        [Fact]
        public void A_long_entry_beyond_the_int_range_is_taken()
        {
            // 3000000000 exceeds int.MaxValue (2147483647) but fits in a long.
            Assert.True(new NumericInputConverter().TryStringToValue("3000000000", out long value));
            Assert.Equal(3000000000L, value);
        }

        [Fact]
        public void A_hex_entry_too_wide_for_an_8_bit_integer_is_refused()
        {
            var handler = new IntegerHexDisplayFormatHandler(8);

            // FFh fills all 8 bits and comes back as -1, read as signed; 1FFh needs 9 bits and
            // yields null.
            Assert.Equal(-1L, handler.ParseFromDisplay("FFh"));
            Assert.Null(handler.ParseFromDisplay("1FFh"));
        }

        [Fact]
        public void A_scaled_entry_below_the_offset_gives_raw_zero_for_an_unsigned_item()
        {
            // A display value of 5 on a handler built from 1 and 10 gives raw 0, not a
            // wrapped-around large unsigned number.
            new ScalingHandler(1m, 10m).ScaleFromDisplay(5, out ulong raw);

            Assert.Equal(0UL, raw);
        }

        [Fact]
        public void A_linked_box_writes_back_the_value_it_read_not_its_rounded_text()
        {
            // The bytes of 1.2345f in the reverse of BitConverter's order; the value has more
            // digits than the box's text shows.
            var read = BitConverter.GetBytes(1.2345f).Reverse().ToArray();
            using var setup = new SensorOnStandIn((70, read), (66, new byte[] { 0x3F, 0xC0, 0x00, 0x00 }));
            using var services = DeviceModelTests.CreateServices(setup, typeof(SensorPluginGroupTests.TransducerModel));
            var parameter = services.Resolve<IDeviceModelManager>().GetDeviceModelFor(setup.Sensor).GetParameter<ICsNominalSensitivityParameter>();
            parameter.ForceUpdate();
            var box = new ManualSyncLinkedTextBoxViewModel(parameter);

            // Written without any edit: the box shows 1.23, but the device receives the exact
            // bytes that were read.
            box.WriteToParameter();

            Assert.Equal("1.23", box.Text);
            Assert.Equal(read, setup.Device.ReadParameter(70, 0, 32));
        }
    }
}
