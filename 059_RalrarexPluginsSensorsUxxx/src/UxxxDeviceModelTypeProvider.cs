/*
 * Maps a connected sensor to the device model type that represents it. The host calls
 * GetDeviceModelType with a sensor, and a non-null result names the model class for it. Only
 * IO-Link sensors whose vendor ID is 350 are considered. Their device ID then selects a type from
 * a fixed table. Any other sensor yields null, which means this provider does not handle it.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.U300;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.U500;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF200;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UF300;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.UR12;
using System;

namespace Ralrarex.Plugins.Sensors.Uxxx;

public class UxxxDeviceModelTypeProvider : IDeviceModelTypeProvider
{
    /// <summary>
    /// Returns a Type rather than an instance. Null is the normal "not handled here" answer, so
    /// callers must check for it before using the result.
    /// </summary>
    public Type? GetDeviceModelType(Common.Devices.ISensor sensor)
    {
        // The pattern match both tests the interface and binds it. A sensor that is not IO-Link,
        // or that reports a different vendor ID, skips the table and reaches the final null.
        if (sensor is IIoLinkSensor iolinkSensor && iolinkSensor.VendorId == 350)
        {
            // Each listed device ID maps to the model class with the same number. For example,
            // 3001 gives UxxxDeviceModel3001. The IDs are not contiguous, so an unlisted ID such
            // as 3002 falls to the discard arm and returns null. Adding a device needs both a new
            // arm here and a matching model class.
            return iolinkSensor.DeviceId switch
            {
                3021 => typeof(UxxxDeviceModel3021),
                3001 => typeof(UxxxDeviceModel3001),
                3003 => typeof(UxxxDeviceModel3003),
                3005 => typeof(UxxxDeviceModel3005),
                3025 => typeof(UxxxDeviceModel3025),
                3007 => typeof(UxxxDeviceModel3007),
                3027 => typeof(UxxxDeviceModel3027),
                3013 => typeof(UxxxDeviceModel3013),
                3033 => typeof(UxxxDeviceModel3033),
                3009 => typeof(UxxxDeviceModel3009),
                3029 => typeof(UxxxDeviceModel3029),
                3040 => typeof(UxxxDeviceModel3040),
                3042 => typeof(UxxxDeviceModel3042),
                3044 => typeof(UxxxDeviceModel3044),
                3046 => typeof(UxxxDeviceModel3046),
                3048 => typeof(UxxxDeviceModel3048),
                3050 => typeof(UxxxDeviceModel3050),
                3061 => typeof(UxxxDeviceModel3061),
                3063 => typeof(UxxxDeviceModel3063),
                3065 => typeof(UxxxDeviceModel3065),
                3067 => typeof(UxxxDeviceModel3067),
                3069 => typeof(UxxxDeviceModel3069),
                3071 => typeof(UxxxDeviceModel3071),
                3073 => typeof(UxxxDeviceModel3073),
                3075 => typeof(UxxxDeviceModel3075),
                3077 => typeof(UxxxDeviceModel3077),
                3079 => typeof(UxxxDeviceModel3079),
                3081 => typeof(UxxxDeviceModel3081),
                3083 => typeof(UxxxDeviceModel3083),
                3085 => typeof(UxxxDeviceModel3085),
                3087 => typeof(UxxxDeviceModel3087),
                3089 => typeof(UxxxDeviceModel3089),
                3091 => typeof(UxxxDeviceModel3091),
                3093 => typeof(UxxxDeviceModel3093),
                3095 => typeof(UxxxDeviceModel3095),
                3097 => typeof(UxxxDeviceModel3097),
                3099 => typeof(UxxxDeviceModel3099),
                3101 => typeof(UxxxDeviceModel3101),
                3103 => typeof(UxxxDeviceModel3103),
                3105 => typeof(UxxxDeviceModel3105),
                3107 => typeof(UxxxDeviceModel3107),
                3109 => typeof(UxxxDeviceModel3109),
                3111 => typeof(UxxxDeviceModel3111),
                3113 => typeof(UxxxDeviceModel3113),
                3115 => typeof(UxxxDeviceModel3115),
                3117 => typeof(UxxxDeviceModel3117),
                3123 => typeof(UxxxDeviceModel3123),
                3125 => typeof(UxxxDeviceModel3125),
                3127 => typeof(UxxxDeviceModel3127),
                3129 => typeof(UxxxDeviceModel3129),
                3131 => typeof(UxxxDeviceModel3131),
                3133 => typeof(UxxxDeviceModel3133),
                3135 => typeof(UxxxDeviceModel3135),
                3137 => typeof(UxxxDeviceModel3137),
                _ => null,
            };
        }

        // Reached for non-IO-Link sensors and for other vendors.
        return null;
    }
}
