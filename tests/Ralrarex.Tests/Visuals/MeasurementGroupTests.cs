/*
 * Checks the generic measurement group on a small device model. DistanceModel attaches one
 * measurement signal in millimetres to process-data subindex 1, and the model services are built
 * on a SensorOnStandIn setup. The group is pointed at that sensor and activated. The test then
 * sends process data and records the value text after each change, including a value that the
 * group's dictionary maps to a text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// The generic measurement group as the plugins register it (with the texts of the values their
    /// devices send for no reading), on a plugin-style model whose measurement value is the
    /// distance the device of the master stand-in sends as process data.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class MeasurementGroupTests
    {
        /// <summary>
        /// The primary constructor passes every dependency straight to DeviceModelBase; only
        /// AttachSignals is overridden.
        /// </summary>
        public class DistanceModel(ISensor sensor, IVariableSyncManager syncManager, IDeviceCommandFactory commandFactory, IBuilderContainer builderContainer)
            : DeviceModelBase(sensor, syncManager, commandFactory, builderContainer)
        {
            protected override void AttachSignals()
            {
                AttachSignal<MeasurementValueSignal>().WithId("PD_In_SubIndex1").WithUnit(Unit.Millimeter);
            }
        }

        [Fact]
        public async Task The_measurement_group_shows_the_value_the_device_sends_and_the_text_of_a_value_for_no_reading()
        {
            using var setup = new SensorOnStandIn();
            using var services = DeviceModelTests.CreateServices(setup, typeof(DistanceModel));
            // With 32767 given as the no-reading value, that raw value shows as "No echo" instead
            // of a number.
            var group = new MeasurementGroupViewModel(services.Resolve<IDeviceModelManager>(), invalidValues: new Dictionary<double, string> { { 32767, "No echo" } });
            group.UpdateCurrentItem(new Selected(setup.Sensor));
            await ((IActivate)group).ActivateAsync();
            var value = group.DeviceGroupComponents.OfType<MeasurementValueViewModel>().Single();

            var texts = new List<string> { value.MeasurementValueText };
            // Before any data the text is "--- mm". Then 0xFF 0x38 shows as -200.0 mm, and 0x7F
            // 0xFF, which is 32767, shows as the dictionary's text.
            foreach (var processData in new[] { new byte[] { 0xFF, 0x38, 0x01 }, new byte[] { 0x7F, 0xFF, 0x01 } })
            {
                var shown = value.MeasurementValueText;
                setup.Device.SendProcessDataIn(processData);
                // The text changes only after the data arrives, so the loop waits up to 100 times
                // 20 ms, about two seconds, for it to differ.
                for (var i = 0; i < 100 && value.MeasurementValueText == shown; i++) Thread.Sleep(20);
                texts.Add(value.MeasurementValueText);
            }

            Assert.Equal(new[] { "--- mm", "-200.0 mm", "No echo" }, texts);
        }
    }
}
