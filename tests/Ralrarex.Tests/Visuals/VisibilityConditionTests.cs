using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// Conditions that show or hide a control as a parameter on the device changes.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class VisibilityConditionTests
    {
        [Fact]
        public void A_bool_condition_follows_the_parameter_read_from_the_device_and_reports_each_flip_once()
        {
            using var setup = new SensorOnStandIn();
            var enable = new BooleanParameter("V_Enable", 0);
            enable.SetSyncEngine(setup.SyncEngine);
            enable.AssignDevice(setup.Sensor);
            var condition = new BoolVisibilityCondition(enable, true);
            var reported = new List<bool>();
            condition.VisibilityChanged += (s, e) => reported.Add(e.VisibilityState);
            // Before any read, the condition is not fulfilled.
            var before = condition.IsFulfilled;

            setup.Device.WriteParameter(0x50, 0, new byte[] { 1 });
            enable.ForceUpdate();
            // A second read of the same value raises no further event, so each flip is reported
            // only once.
            enable.ForceUpdate();
            var afterOn = condition.IsFulfilled;
            setup.Device.WriteParameter(0x50, 0, new byte[] { 0 });
            // Reading 0 turns the condition off and reports false.
            enable.ForceUpdate();

            Assert.Equal((false, true, false), (before, afterOn, condition.IsFulfilled));
            Assert.Equal(new[] { true, false }, reported);
        }
    }
}
