/*
 * Picks the device model type for a sensor by checking both its concrete sensor class and its
 * DeviceId. CPX and FlexCom sensors each match one DeviceId, and ModBus sensors match two. Any
 * other combination gets null instead of a type.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices.Cpx;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.Flex.Devices.ModBus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Flex.Pressure.CPX;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH;
using System;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure
{
    public class FlexDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            // The type test and the DeviceId test must both pass. A CpxSensor with any other
            // DeviceId falls through to the later checks and ends up returning null.
            if (sensor is CpxSensor cpxSensor && cpxSensor.DeviceId == 12033)
            {
                return typeof(CpxDeviceModel);
            }

            if (sensor is FlexComSensor flexComSensor && flexComSensor.DeviceId == 7960)
            {
                return typeof(PfmhDeviceModel);
            }

            // ModBus sensors are the only class mapped to more than one model. The switch picks
            // PBMX or PBSN by DeviceId.
            if (sensor is ModBusSensor modBusSensor)
            {
                switch (modBusSensor.DeviceId)
                {
                    case 55659:
                        return typeof(PbmxDeviceModel);

                    case 63229:
                        return typeof(PbsnDeviceModel);
                }
            }

            // This is also reached for a null sensor, because an `is` pattern never matches null.
            return null;
        }
    }
}
