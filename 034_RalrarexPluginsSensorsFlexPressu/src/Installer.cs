/*
 * Registers the Flex Pressure plugin's parts with the Autofac container. These are the shared
 * sensor services, help tips stored under "Flex.Pressure", the plugin itself, the sensor-to-model
 * mapping and the texts for the four device families.
 */
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Plugins.Sensors.Flex.Pressure.CPX;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure
{
    public class Installer : SensorPluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSensorCommons(builder);

            RegisterHelpTipStorage(builder, "Flex.Pressure");

            RegisterSensorPlugin<SensorPlugin>(builder);
            // Registers the provider that maps CPX, FlexCom and ModBus sensors onto the four
            // device models.
            RegisterDeviceModelTypeProvider<FlexDeviceModelTypeProvider>(builder);

            // There is one texts registration for each device family the provider can return.
            RegisterPluginTexts<CpxPluginTexts>(builder);
            RegisterPluginTexts<PfmhPluginTexts>(builder);
            RegisterPluginTexts<PbsnPluginTexts>(builder);
            RegisterPluginTexts<PbmxPluginTexts>(builder);
        }
    }
}
