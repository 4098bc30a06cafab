using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// The IODD version check a sensor plugin attaches to its device model.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class IoddValidatorTests
    {
        [Fact]
        public void A_sensor_passes_with_an_iodd_at_least_as_new_as_the_plugin_requires()
        {
            using var setup = new SensorOnStandIn(); // its IODD is V1.2

            var same = new IoddValidator(1, 2, 0).Execute(setup.Sensor);
            var older = new IoddValidator(1, 0, 0).Execute(setup.Sensor);
            // Only major.minor is compared: a patch the plugin names does not matter.
            var samePatched = new IoddValidator(1, 2, 2).Execute(setup.Sensor);
            var newer = new IoddValidator(1, 3, 0).Execute(setup.Sensor);

            Assert.Equal((true, true, true, false), (same.Passed, older.Passed, samePatched.Passed, newer.Passed));
            Assert.Contains("V1.2 is out-dated", newer.Explanation);
        }
    }
}
