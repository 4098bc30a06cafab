/*
 * Maps a connected sensor to the device model class for its firmware, or to null when no model
 * applies. The sensor must be a J1939 device with a J1939 identity and must already expose
 * variables and signals. The identity's application firmware string is then parsed and matched by
 * firmware type and by major and minor version. Each of the four firmware types handled has two
 * supported versions.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.GroundCanopy;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.MultiObject;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.SingleObject;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.SprayApplication;

namespace Ralrarex.Plugins.Sensors.R600V
{
    public class R600VDeviceModelTypeProvider : IDeviceModelTypeProvider
    {
        public Type GetDeviceModelType(ISensor sensor)
        {
            // A sensor that isn't a J1939 device, or whose identity isn't the J1939 kind, gets
            // null rather than an exception.
            if (!(sensor is IJ1939Device device)) return null;

            if (!(device.Identity is J1939DeviceIdentity identity)) return null;

            // A device whose variables or signals aren't present gets no model either.
            if (!device.HasVariables || !device.HasSignals)
            {
                return null;
            }

            var firmwareVersion = R600VFirmwareVersion.CreateFromString(identity.ApplicationFirmwareVersion);
            switch (firmwareVersion.FirmwareType)
            {
                case FirmwareType.M8F:

                    // Only Major and Minor are compared, so any M8F version with major 3 and minor
                    // 0 resolves to the 03_00_00 model whatever follows them; other versions of a
                    // handled type return null.
                    if (firmwareVersion.Major == 1 && firmwareVersion.Minor == 1)
                    {
                        return typeof(DeviceModelR600V_M8F_01_01_00);
                    }
                    if (firmwareVersion.Major == 3 && firmwareVersion.Minor == 0)
                    {
                        return typeof(DeviceModelR600V_M8F_03_00_00);
                    }
                    return null;
                case FirmwareType.SOF:

                    if (firmwareVersion.Major == 1 && firmwareVersion.Minor == 3)
                    {
                        return typeof(DeviceModelR600V_SOF_01_03_00);
                    }

                    if (firmwareVersion.Major == 2 && firmwareVersion.Minor == 0)
                    {
                        return typeof(DeviceModelR600V_SOF_02_00_00);
                    }
                    return null;
                case FirmwareType.MOF:
                    
                    if (firmwareVersion.Major == 1 && firmwareVersion.Minor == 16)
                    {
                        return typeof(DeviceModelR600V_MOF_01_16_00);
                    }
                    if (firmwareVersion.Major == 1 && firmwareVersion.Minor == 25)
                    {
                        return typeof(DeviceModelR600V_MOF_01_25_00);
                    }
                    return null;
                case FirmwareType.MSF:

                    if (firmwareVersion.Major == 1 && firmwareVersion.Minor == 9)
                    {
                        return typeof(DeviceModelR600V_MSF_01_09_00);
                    }
                    if (firmwareVersion.Major == 1 && firmwareVersion.Minor == 12)
                    {
                        return typeof(DeviceModelR600V_MSF_01_12_00);
                    }
                    return null;
                
                // Unlike an unmatched version, a firmware type outside these four throws
                // ArgumentOutOfRangeException instead of returning null.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
