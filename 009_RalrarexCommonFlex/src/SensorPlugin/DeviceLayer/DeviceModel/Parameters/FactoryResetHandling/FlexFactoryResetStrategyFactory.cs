/*
 * Picks the factory reset strategy for a sensor from its runtime transport type and then from its
 * Id string. Ids are compared with exact string equality against the constants below. Every
 * strategy created here gets a 3000 ms delay before the power cycle. Results differ for an unknown
 * Id: a FlexCom sensor falls out of the switch and throws, while a ModBus or ConfigBus sensor
 * yields null, which callers must handle. Any other sensor type also throws.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.ConfigBus;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.Flex.Devices.ModBus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Services.BackgroundTasks;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling
{
    public class FlexFactoryResetStrategyFactory : IFlexFactoryResetStrategyFactory
    {
        /// <summary>
        /// The constants are matched against IFlexSensor.Id by string equality, so a device
        /// reporting the same number in another format does not match.
        /// </summary>
        private const string Pl20DeviceId = "3008";
        private const string PfmhDeviceId = "7960";
        private const string PbmxDeviceId = "55659";
        private const string LbfsDeviceId = "3003";
        private const string LffsDeviceId = "3001";
        private const string DfonDeviceId = "3853";
        private const string Pt20DeviceId = "3874";
        private const string Pt20IolDeviceId = "3875";
        
        public IFactoryResetStrategy Create(IFlexSensor sensor, IVariableSyncEngine syncEngine, IDeviceModel deviceModel)
        {
            switch (sensor)
            {
                case FlexComSensor flexComSensor:
                    // Four FlexCom Ids share the CleverLevel strategy.
                    if (sensor.Id.Equals(Pl20DeviceId) || sensor.Id.Equals(LbfsDeviceId) || sensor.Id.Equals(LffsDeviceId) || sensor.Id.Equals(DfonDeviceId))
                    {
                        return new CleverLevelResetStrategy(sensor, syncEngine, deviceModel, 3000);
                    }
                    else if(sensor.Id.Equals(PfmhDeviceId))
                    {
                        return new PfmhResetStrategy(sensor, syncEngine, deviceModel, 3000);
                    }
                    // This break leads to the exception below rather than to a null result.
                    break;
                case ModBusSensor modbusSensor:
                    if (sensor.Id.Equals(PbmxDeviceId))
                    {
                        return new PbmxResetStrategy(sensor, syncEngine, deviceModel, 3000);
                    }
                    // Unlike the FlexCom case, an unmatched ModBus Id returns null.
                    return null;
                case ConfigBusSensor configBusSensor:
                    if (sensor.Id.Equals(Pt20DeviceId) || sensor.Id.Equals(Pt20IolDeviceId))
                    {
                        return new Pt20ResetStrategy(sensor, syncEngine, deviceModel, 3000);
                    }
                    return null;
            }
            // The message names no device, so the sensor's type and Id are not carried in the
            // exception.
            throw new System.Exception($"No factory reset strategy defined for device type.");
        }
    }
}
