/*
 * Supplies, for a given configuration product family, the set of device IDs to ignore. The OMpi
 * family gets three fixed sensor IDs; any other value gets an empty set. The result is wrapped in
 * an observable that emits once.
 */
using Ralrarex.Common.Constants;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceConfigAlternative;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;

namespace Ralrarex.Plugins.Sensors.OMxx
{
    public partial class OMxxPlugin
    {
        private class IgnoredDevicesConfigAlternatives : IIgnoredDevicesConfigAlternatives
        {
            /// <summary>
            /// This one static set is shared and returned on every OMpi request, while every other
            /// family gets a new empty set on each call.
            /// </summary>
            private static readonly ISet<string> IgnoredDevices_OMpi = new HashSet<string>
            {
                DeviceIds.Sensor.OMG1026,
                DeviceIds.Sensor.OMK1010,
                DeviceIds.Sensor.OMK1011
            };

            public IObservable<ISet<string>> GetIgnoredDevicesByConfigAlternativeFor(string configurationProductFamily) =>
                Observable.Return(configurationProductFamily == ConfigurationProductFamilies.OMpi ? IgnoredDevices_OMpi : new HashSet<string>());
        }
    }
}
