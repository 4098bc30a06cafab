/*
 * Exposes a slim sensor's measurement mode as a two-way bindable flag. UpdateCurrentItem moves the
 * MeasurementModeChanged subscription to the new sensor and syncs the flag at once. Sensor events
 * set the flag through the same setter with _updateFromSensor raised, so values coming from the
 * sensor are not written back, while user changes call SetMeasurementMode.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.Slim;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex;
using Ralrarex.Visuals.UserControls.DeviceTable.Flex.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
    public class SlimModeViewModel : GroupContentViewModelBase
    {
        private bool _measurementEnabled;
        private SlimSensor _sensor;
        /// <summary>
        /// True only for the one setter call triggered by the sensor event; it tells the setter to
        /// skip writing the value back.
        /// </summary>
        private bool _updateFromSensor;

        public override string DisplayName => "Slim Device Mode";

        public override int SortingIndex => 5;

        /// <summary>
        /// Gets or sets if measurement is enabled.
        /// </summary>
        public bool MeasurementEnabled
        {
            get => _measurementEnabled;
            set
            {
                if (!_updateFromSensor)
                {
                    _sensor?.SetMeasurementMode(value);
                }

                Set(ref _measurementEnabled, value);
                // Cleared after every assignment, so only the set that directly follows
                // MeasurementModeChanged is treated as coming from the sensor.
                _updateFromSensor = false;
            }
        }
        public override void Dispose()
        {
            if (_sensor != null)
            {
                // Unsubscribes so the sensor's event no longer calls into this view model.
                _sensor.MeasurementModeChanged -= MeasurementModeChanged;
            }

            base.Dispose();
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            // Items that are not slim sensors leave the existing sensor and its subscription in
            // place.
            if (item.ItemModel is SlimSensor sensor)
            {
                if (_sensor != null)
                {
                    _sensor.MeasurementModeChanged -= MeasurementModeChanged;
                }

                _sensor = sensor;
                _sensor.MeasurementModeChanged += MeasurementModeChanged;
                // Called directly so the flag matches the new sensor without waiting for its first
                // event.
                MeasurementModeChanged(_sensor, System.EventArgs.Empty);
            }

            base.UpdateCurrentItem(item);
        }
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Offered only for slim sensors, and only in the flex topology, table and raw-data
            // documents.
            if (!(item.ItemModel is SlimSensor))
            {
                return false;
            }

            if (doc is FlexSensorTopologyDocViewModel ||
                doc is FlexTableDocBaseViewModel ||
                doc is FlexDeviceRawDataDocViewModel)
            {
                return true;
            }

            return false;
        }

        private void MeasurementModeChanged(object sender, System.EventArgs e)
        {
            _updateFromSensor = true;
            MeasurementEnabled = _sensor.MeasurementModeEnabled;
        }
    }
}
