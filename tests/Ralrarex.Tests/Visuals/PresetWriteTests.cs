using System.Threading.Tasks;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// A preset as the slope and position groups show it: the parameter in an explicit-write
    /// wrapper, edited in a text box and written by the group's button.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class PresetWriteTests
    {
        [Fact]
        public async Task A_preset_typed_in_its_box_reaches_the_device_only_when_its_button_writes_it()
        {
            // The bytes for parameter 70 are the ones the box first shows as 2.5; parameter 66
            // gets a starting value too.
            using var setup = new SensorOnStandIn((70, new byte[] { 0x40, 0x20, 0x00, 0x00 }), (66, new byte[] { 0x3F, 0xC0, 0x00, 0x00 }));
            using var services = DeviceModelTests.CreateServices(setup, typeof(SensorPluginGroupTests.TransducerModel));
            var parameter = services.Resolve<IDeviceModelManager>().GetDeviceModelFor(setup.Sensor).GetParameter<ICsNominalSensitivityParameter>();
            // ForceUpdate reads the device value into the parameter, so the box has a value to
            // show before any editing.
            parameter.ForceUpdate();
            using var preset = new ExplicitWriteNumericParameterWrapper(parameter, true);
            var box = new DeviceGroupTextAndTextBoxViewModel("Preset", preset);

            var shown = box.DisplayText;
            box.ValueBoxVm.SetText("4");
            await box.ValueBoxVm.InputConfirmed();
            // Read back after the text is confirmed but before the write: the device still holds
            // the original bytes.
            var typed = setup.Device.ReadParameter(70, 0, 32);
            // Only this explicit write sends the typed 4 to parameter 70 on the device.
            preset.WriteCurrentValue();

            // The display text follows the typed value at once, formatted with one decimal.
            Assert.Equal(("2.5", "4.0"), (shown, box.DisplayText));
            Assert.Equal(new byte[] { 0x40, 0x20, 0x00, 0x00 }, typed);
            Assert.Equal(new byte[] { 0x40, 0x80, 0x00, 0x00 }, setup.Device.ReadParameter(70, 0, 32));
        }
    }
}
