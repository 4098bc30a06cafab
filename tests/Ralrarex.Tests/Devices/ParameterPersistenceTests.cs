using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Tests.Common;
using Xunit;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// A device's parameter set saved to JSON and written back, and its variables read again after
    /// a modifying write.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class ParameterPersistenceTests
    {
        /// <summary>
        /// TypeNameHandling.Auto writes type names where a value's type differs from the declared
        /// object type, so the values deserialize back to their own types.
        /// </summary>
        private static readonly JsonSerializerSettings Json = new() { TypeNameHandling = TypeNameHandling.Auto };

        /// <summary>
        /// Index 64 holds 500, and Text pads "Tank 7" with zeros to 16 bytes for index 67.
        /// </summary>
        private static SensorOnStandIn CreateDevice() =>
            new SensorOnStandIn((64, new byte[] { 0x01, 0xF4 }), (66, new byte[] { 0x3F, 0xC0, 0, 0 }), (67, SensorOnStandIn.Text("Tank 7", 16)));

        [Fact]
        public void A_saved_parameter_set_is_written_back_to_the_device_after_its_values_changed()
        {
            using var setup = CreateDevice();
            var device = setup.Sensor;
            var manager = new DefaultSensorParameterManager();
            // The JSON is taken before the device changes, so it holds the original values.
            var json = JsonConvert.SerializeObject(manager.ExportParameters(device), Json);
            // Both saved parameters are then changed on the device, so the import has something to
            // restore.
            setup.Device.WriteParameter(64, 0, new byte[] { 0, 42 });
            setup.Device.WriteParameter(67, 0, new byte[16]);
            var progress = new CountProgress();

            var settings = manager.ValidateImportParameters(device, JsonConvert.DeserializeObject<Dictionary<string, object>>(json, Json));
            manager.ImportParameters(settings, device, progress);

            Assert.Equal(new byte[] { 0x01, 0xF4 }, setup.Device.ReadParameter(64, 0, 16));
            Assert.Equal("Tank 7", new string(setup.Device.ReadParameter(67, 0, 128).Select(b => (char)b).ToArray()).TrimEnd('\0'));
            // Two parameters are restored, V_Setpoint and V_Tag, so progress ends at 2 of 2.
            Assert.Equal((2, 2), (progress.Progress, progress.Total));
        }

        [Fact]
        public void Only_readable_writable_parameters_the_device_answers_are_saved_and_only_known_ids_of_a_matching_device_are_restored()
        {
            using var setup = CreateDevice();
            var device = setup.Sensor;
            var manager = new DefaultSensorParameterManager();

            // V_Gain is read-only; V_Offset is refused by the device.
            var saved = manager.ExportParameters(device);
            // The compatibility entry sits beside the two variables that are readable, writable
            // and answered by the device.
            Assert.Equal(new[] { "DeviceCompatibilityInformation", "V_Setpoint", "V_Tag" }, saved.Keys.OrderBy(k => k));

            saved["V_Unknown"] = 1L;
            // An unknown id is dropped from an otherwise valid set.
            Assert.DoesNotContain("V_Unknown", manager.ValidateImportParameters(device, saved).Keys);
            // A set with no compatibility entry, holding only an unknown id and the read-only
            // V_Gain, validates to null.
            Assert.Null(manager.ValidateImportParameters(device, new Dictionary<string, object> { ["V_Unknown"] = 1L, ["V_Gain"] = 2.0 }));

            setup.Device.WriteParameter(64, 0, new byte[] { 0, 42 });
            saved["DeviceCompatibilityInformation"] = new DeviceCompatibilityInformation("888_1");
            // A compatibility entry that does not match the device's 888 and 70001 makes import
            // throw.
            Assert.Throws<DeviceCompatibilityException>(() => manager.ImportParameters(saved, device));
            saved["DeviceCompatibilityInformation"] = new DeviceCompatibilityInformation("888_70001");
            saved["V_Setpoint"] = "not a number";
            // With the matching entry back, a setpoint that is not a number fails conversion.
            Assert.Throws<ArgumentException>(() => manager.ImportParameters(saved, device));
            // Neither failed import touched index 64, which still holds the 42 written above.
            Assert.Equal(new byte[] { 0, 42 }, setup.Device.ReadParameter(64, 0, 16));
        }

        [Fact]
        public async Task Restoring_reads_the_variables_again_and_stamps_their_states_unless_cancelled()
        {
            using var setup = CreateDevice();
            var device = setup.Sensor;
            var setpoint = device.GetVariable<ISensorVariable<ulong?>>("V_Setpoint");
            // LastUpdate starts at DateTime.MinValue, so any stamp made by a restore can be
            // detected.
            var states = new Dictionary<ISensorVariable, VariableSyncState> { [setpoint] = new() { LastUpdate = DateTime.MinValue } };
            var restoreManager = new VariableRestoreManager();

            // The token is already cancelled, so no state is stamped.
            await restoreManager.RestoreVariables(states, new CancellationToken(true));
            Assert.Equal(DateTime.MinValue, states[setpoint].LastUpdate);

            // 0x0258 = 600 is put on the device for the restore to read into the variable.
            setup.Device.WriteParameter(64, 0, new byte[] { 0x02, 0x58 });
            await restoreManager.RestoreVariables(states, CancellationToken.None);
            Assert.Equal(600UL, setpoint.Value);
            Assert.NotEqual(DateTime.MinValue, states[setpoint].LastUpdate);
            // The flag is back to false once the awaited restore has completed.
            Assert.False(restoreManager.IsRestoring);
        }
    }
}
