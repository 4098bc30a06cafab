/*
 * Creates and initializes IO-Link sensors and attaches an IODD when one is known for the device's
 * vendor and device ids. Without one, the sensor is registered with the update notifier and
 * deregistered when it announces disposal. With one, its use is reported to the update manager. In
 * both cases a name provider for the sensor is registered with the name service.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.IoLink
{
    public class IoLinkSensorFactory : IIoLinkSensorFactory
    {
        private readonly IIoddManager _ioddManager;
        private readonly IIoddUpdateManager _ioddUpdateManager;
        private readonly IIoddUpdateNotifier _ioddUpdateNotifier;
        private readonly IIolSensorIoddExtensionsFactory _iolSensorIoddExtensionsFactory;
        private readonly IMetaDataBuilder _metaDataBuilder;
        private readonly INameService _nameService;
        private readonly ISensorVariableFactory _sensorVariableFactory;

        public IoLinkSensorFactory(IIoddManager ioddManager, IIoddUpdateManager ioddUpdateManager, IIoddUpdateNotifier ioddUpdateNotifier, IMetaDataBuilder metaDataBuilder, ISensorVariableFactory sensorVariableFactory, INameService nameService, IIolSensorIoddExtensionsFactory iolSensorIoddExtensionsFactory)
        {
            _ioddManager = ioddManager;
            _ioddUpdateManager = ioddUpdateManager;
            _ioddUpdateNotifier = ioddUpdateNotifier;
            _metaDataBuilder = metaDataBuilder;
            _sensorVariableFactory = sensorVariableFactory;
            _nameService = nameService;
            _iolSensorIoddExtensionsFactory = iolSensorIoddExtensionsFactory;
        }

        public async Task<IIoLinkSensor> CreateSensor(IIoLinkPort port, DeviceInfo deviceInfo)
        {
            // Initialization precedes the IODD lookup. The name provider is registered last, after
            // any IODD is set, so it can bind the tag variable in its constructor.
            var sensor = new IoLinkSensor(port, deviceInfo, _metaDataBuilder, _sensorVariableFactory, _iolSensorIoddExtensionsFactory);
            await sensor.InitializeAsync();

            // IoLinkSensor always builds an IoLinkSensorIdentity in its constructor, so this
            // branch runs for every sensor created here.
            if (sensor.Identity is IoLinkSensorIdentity identity)
            {
                var iodd = _ioddManager.FindIodd(identity.VendorId, identity.DeviceId);

                if (iodd == null)
                {
                    _ioddUpdateNotifier.RegisterForUpdate(sensor);
                    // This disposing handler is what later removes the update registration;
                    // sensors that got an IODD here never receive it.
                    sensor.SensorDisposingEvent += Sensor_SensorDisposingEvent;
                }
                else
                {
                    // The update manager may be null, in which case only the tracking call is
                    // skipped.
                    _ioddUpdateManager?.TrackIoddUsage(identity.VendorId, identity.DeviceId);
                    sensor.SetIodd(iodd);
                }
            }

            _nameService.RegisterDeviceNameProvider(new IoLinkSensorNameProvider(sensor));
            return sensor;
        }

        /// <summary>
        /// Ignores senders that are not IO-Link sensors. Otherwise it detaches itself first, then
        /// drops the sensor's update registration.
        /// </summary>
        private void Sensor_SensorDisposingEvent(object sender, EventArgs e)
        {
            if (!(sender is IIoLinkSensor sensor))
            {
                return;
            }

            sensor.SensorDisposingEvent -= Sensor_SensorDisposingEvent;
            _ioddUpdateNotifier.DeregisterForUpdate(sensor);
        }
    }
}
