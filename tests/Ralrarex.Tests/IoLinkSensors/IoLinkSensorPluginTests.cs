using Ralrarex.Plugins.Sensors.PADxx;
using Ralrarex.Plugins.Sensors.PF20x;
using Ralrarex.Plugins.Sensors.PLPxx;
using Ralrarex.Plugins.Sensors.Pxxx;
using Ralrarex.Plugins.Sensors.ULxx;
using Ralrarex.Plugins.Sensors.Uxxx;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF300;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.U300;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.FlexSensors;
using Xunit;

namespace Ralrarex.Tests.IoLinkSensors
{
    /// <summary>
    /// The IO-Link sensor plugins of issue 32 (PADxx, PF20x, PLPxx, Pxxx, ULxx, Uxxx): a sensor on the master
    /// stand-in with the identity a plugin's type provider names gets that plugin's model type, and
    /// the same device id of another vendor gets none. Their models hold long and state parameters,
    /// whose device states hold WPF colours: building one needs PresentationCore, which the test
    /// host lacks (the model manager's step is tested for PP20x in FlexSensorPluginTests).
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class IoLinkSensorPluginTests
    {
        [Fact]
        public void Each_plugins_type_provider_picks_its_model_by_vendor_and_device_id_and_no_other()
        {
            var padxx = new PADxxDeviceModelTypeProvider();
            var pf20x = new PF20XDeviceModelTypeProvider();
            var plpxx = new PlPxxDeviceModelTypeProvider();
            var ulxx = new ULxxDeviceModelTypeProvider();
            var pxxx = new PxxxDeviceModelTypeProvider();
            var uxxx = new UxxxDeviceModelTypeProvider();

            Assert.Equal(typeof(PADxxDeviceModel1013), padxx.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 1013)));
            Assert.Equal(typeof(PF20xDeviceModel100002), pf20x.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 100002)));
            Assert.Equal(typeof(PLPxxDeviceModel1005), plpxx.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 1005)));
            Assert.Equal(typeof(PT55xDeviceModel1025), pxxx.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 1025)));
            Assert.Equal(typeof(PP56xDeviceModel1027), pxxx.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 1027)));
            var ulxxSensor = FlexSensorPluginTests.IoLinkSensor(350, 101015);
            Assert.Equal(typeof(ULxxDeviceModel101015), ulxx.GetDeviceModelType(ulxxSensor));
            Assert.Null(padxx.GetDeviceModelType(ulxxSensor));
            Assert.Null(pf20x.GetDeviceModelType(ulxxSensor));
            Assert.Null(plpxx.GetDeviceModelType(ulxxSensor));
            Assert.Null(pxxx.GetDeviceModelType(ulxxSensor));
            Assert.Null(uxxx.GetDeviceModelType(ulxxSensor));
            Assert.Equal(typeof(UxxxDeviceModel3021), uxxx.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 3021)));
            Assert.Equal(typeof(UxxxDeviceModel3095), uxxx.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 3095)));
            Assert.Null(uxxx.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(888, 3095)));
            Assert.Null(ulxx.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(888, 101015)));
        }
    }
}
