using Ralrarex.Plugins.Sensors.Minetro;
using Ralrarex.Plugins.Sensors.OM60;
using Ralrarex.Plugins.Sensors.OMxx;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.FlexSensors;
using Xunit;

namespace Ralrarex.Tests.OpticalSensors
{
    /// <summary>
    /// The optical sensor plugins of issue 30 (OM60, OMxx, Minetro) that joined the start with this branch. Their installers
    /// name documents and their models long and state parameters, which hold WPF values: the type
    /// provider's choice of model for an IO-Link sensor (on the master stand-in, described by the
    /// test IODD under its identity) is tested, the rest is followed through the code.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class OpticalSensorPluginTests
    {
        [Fact]
        public void The_om60_type_provider_picks_the_voltage_or_the_current_model_by_device_id()
        {
            var provider = new OM60DeviceModelTypeProvider();

            Assert.Equal(typeof(OM60VoltageDeviceModel), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 0x0321)));
            Assert.Equal(typeof(OM60CurrentDeviceModel), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 0x0333)));
            Assert.Null(provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 603)));
        }

        [Fact]
        public void The_omxx_type_provider_picks_the_current_or_the_voltage_model_by_device_id_of_its_vendor_alone()
        {
            var provider = new OMxxDeviceModelTypeProvider();

            Assert.Equal(typeof(OMxxAmpereOutputDeviceModel), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 621)));
            Assert.Equal(typeof(OMxxVoltageOutputDeviceModel), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 603)));
            Assert.Null(provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(888, 603)));
            Assert.Null(provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 0x0321)));
        }

        [Fact]
        public void The_minetro_type_provider_picks_the_model_of_the_device_id_and_none_for_another()
        {
            var provider = new MinetroDeviceModelTypeProvider();

            Assert.Equal(typeof(MinetroDeviceModel511), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 0x1ff)));
            Assert.Equal(typeof(MinetroDeviceModel301), provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 0x12D)));
            Assert.Null(provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(888, 0x1ff)));
            Assert.Null(provider.GetDeviceModelType(FlexSensorPluginTests.IoLinkSensor(350, 603)));
        }
    }
}
