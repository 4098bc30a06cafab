/*
 * Builds the tree of sources that a sensor's dashboard offers. The constructor stores the
 * providers as an array. CreateTreeSourceCollection takes the first provider whose sensor type
 * matches the sensor. It builds the device collection for the sensor's kind from that provider and
 * the sensor's sync engine. The result joins that collection with the custom text and image
 * sources.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.CanOpen;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Flex;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.IoLink;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.J1939;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// The sources a dashboard offers for a sensor: those of its kind (the IODD menus and signals of
    /// an IO-Link sensor, the EDS objects of a CANopen device, the DBC signals and parameters of a
    /// J1939 device, the variables of a Flex sensor) and the custom text and image.
    /// </summary>
    public class TreeSourceCollectionFactory : ITreeSourceCollectionFactory
    {
        private readonly IClipboard _clipboard;
        private readonly ICoreServices _coreServices;
        private readonly IDeviceMenuFactory _deviceMenuFactory;
        /// <summary>
        /// Searched in the order given, and the first match wins, so the order matters where one
        /// sensor matches the types of several providers.
        /// </summary>
        private readonly ISignalSourcesProvider[] _signalSourcesProviders;
        private readonly IVariableSyncManager _variableSyncManager;

        public TreeSourceCollectionFactory(IVariableSyncManager variableSyncManager, IEnumerable<ISignalSourcesProvider> signalSourcesProviders,
            ICoreServices coreServices, IClipboard clipboard, IDeviceMenuFactory deviceMenuFactory)
        {
            _variableSyncManager = variableSyncManager;
            // The sequence is enumerated once, here; each later call searches this array.
            _signalSourcesProviders = signalSourcesProviders.ToArray();
            _coreServices = coreServices;
            _clipboard = clipboard;
            _deviceMenuFactory = deviceMenuFactory;
        }

        public ITreeSourceCollection CreateTreeSourceCollection(ISensor sensor)
        {
            var custom = new CustomSourcesCollection(_coreServices.ResourceManager);
            // Null when no provider's sensor type matches; the null is passed on unchanged to the
            // device collection.
            var provider = _signalSourcesProviders.FirstOrDefault(p => p.SensorType.IsInstanceOfType(sensor));
            // The cases are tested in this order, so a sensor that implements several of these
            // interfaces gets the first one listed. The Flex collection takes no provider. Any
            // other sensor gets no device sources.
            ITreeSourceCollection deviceSources = sensor switch
            {
                IIoLinkSensor ioLinkSensor => new IoddMenuTreeSourceCollection(ioLinkSensor, _variableSyncManager.GetSyncEngine(sensor), provider, _coreServices, _clipboard, _deviceMenuFactory),
                ICanOpenDevice canOpenDevice => new EdsMenuTreeSourceCollection(canOpenDevice, _variableSyncManager.GetSyncEngine(sensor), provider),
                IJ1939Device j1939Device => new J1939TreeSourceCollection(j1939Device, _variableSyncManager.GetSyncEngine(sensor), provider),
                IFlexSensor flexSensor => new FlexTreeSourceCollection(flexSensor, _variableSyncManager.GetSyncEngine(sensor)),
                _ => null
            };

            // The device sources come before the custom ones. A sensor of no handled kind gets
            // only the custom sources.
            return deviceSources == null ? new CombinedTreeSourceCollection(custom) : new CombinedTreeSourceCollection(deviceSources, custom);
        }
    }
}
