/*
 * A page for one sensor item that resolves a typed device model for it and starts or stops that
 * model's cyclic updates to follow the page's active state. IsAssociatedWithItem accepts only
 * sensors that have a description and that the manager can back with a TDeviceModel.
 * UpdateCurrentItem stops the old model, resolves the new one, restarts it and checks
 * compatibility only while active, then refreshes titles. Activate and Deactivate start and stop
 * updates on whichever model is current. The explicit ISyncable casts throw if a model lacks that
 * interface, and skip the call when the model is null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Visuals.SensorPlugin
{
    public abstract class DevicePageBase<TDeviceModel> : GenericPage, IDevicePage where TDeviceModel : class, IDeviceModel
    {
        /// <summary>
        /// Null until UpdateCurrentItem first resolves a model; replaced only when a different
        /// sensor instance arrives.
        /// </summary>
        protected IDeviceModel _deviceModel;
        private readonly IDeviceModelManager _deviceModelManager;
        private readonly IPluginTextProvider _textProvider;
        /// <summary>
        /// Last sensor a model was resolved for, compared by reference so that passing the same
        /// sensor again keeps the running model.
        /// </summary>
        private ISensor? _ioSensor;

        /// <summary>
        /// Stays null until SetTitles finds texts for TDeviceModel.
        /// </summary>
        private string _sideBarTitle;
        private string _toolTip;

        protected DevicePageBase(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IPluginTextProvider textProvider) : base(coreServices)
        {
            _deviceModelManager = deviceModelManager;
            _textProvider = textProvider;
            PageIcon = new IconSource("GSensor", Brushes.White);
        }

        public override string PageDisplayName
        {
            get; protected set;
        }

        public override GroupExpansionModes GroupExpansionModeLeft
        {
            get
            {
                return GroupExpansionModes.Vertical;
            }
        }

        public override GroupExpansionModes GroupExpansionModeRight
        {
            get
            {
                return GroupExpansionModes.Vertical;
            }
        }

        public IItemModelContainer? CurrentItem { get; private set; }

        public override string SideBarTitle
        {
            get { return _sideBarTitle; }
        }

        public override string ToolTip
        {
            get { return _toolTip; }
        }

        // Should not be called from UI creation thread. But the OnChanged notification will be done in UI thread after activation.
        public bool IsActive { get; private set; }
        /// <summary>
        /// The flag is set before starting, so a later UpdateCurrentItem also starts the model it
        /// swaps in.
        /// </summary>
        public void Activate()
        {
            IsActive = true;
            ((Common.SensorPlugin.DeviceLayer.DeviceModel.Misc.ISyncable?)_deviceModel)?.StartCyclicUpdate();
            CheckCompatibility();
        }

        public void Deactivate()
        {
            IsActive = false;
            ((Common.SensorPlugin.DeviceLayer.DeviceModel.Misc.ISyncable?)_deviceModel)?.StopCyclicUpdate();

        }

        // Should be called from UI creation thread.
        public void UpdateCurrentItem(IItemModelContainer item)
        {
            CurrentItem = item;
            // A null item and a non-sensor item model both become null here and raise the
            // exception, but CurrentItem already holds the rejected item.
            var ioSensor = CurrentItem?.ItemModel as ISensor;
            if (ioSensor is null)
            {
                throw new ArgumentException("item");
            }

            // Same sensor: the model and its update loop are left untouched and titles are not
            // refreshed.
            if (_ioSensor == ioSensor)
            {
                return;
            }

            _ioSensor = ioSensor;

            ((Common.SensorPlugin.DeviceLayer.DeviceModel.Misc.ISyncable?)_deviceModel)?.StopCyclicUpdate();
            _deviceModel = GetDeviceModelFor(_ioSensor);
            // An inactive page leaves the new model idle until Activate starts it.
            if (IsActive)
            {
                ((Common.SensorPlugin.DeviceLayer.DeviceModel.Misc.ISyncable?)_deviceModel)?.StartCyclicUpdate();
                CheckCompatibility();
            }

            SetTitles(ioSensor);
        }

        public override bool IsAssociatedWithItem(IItemModelContainer? item)
        {
            if (item?.ItemModel is not ISensor ioSensor)
            {
                return false;
            }

            if (ioSensor.HasDescription == false)
            {
                return false;
            }

            if (IsSensorSupportedByDeviceModel(ioSensor) == false)
            {
                return false;
            }

            // The association check also overwrites the titles, so they can reflect a sensor that
            // is not CurrentItem.
            SetTitles(ioSensor);
            return true;
        }

        private void CheckCompatibility()
        {
            // A missing validation result counts as passed; only an explicit failure shows the
            // ten-second warning.
            if (_deviceModel.SensorValidationResult?.Passed ?? true)
            {
                return;
            }

            var title = "Sensor version validation";
            var message = "Sensor may not be fully compatible with the Add-on.\r\n" + _deviceModel.SensorValidationResult.Explanation;

            CoreServices.NotificationService.NotifyWarning(title, message, new Common.Notifications.DisplayOptions(Common.Notifications.DisplayDuration.For10Seconds), null);
        }

        private bool IsSensorSupportedByDeviceModel(ISensor sensor)
        {
            return _deviceModelManager.ExistsDeviceModelFor<TDeviceModel>(sensor);
        }

        private TDeviceModel GetDeviceModelFor(ISensor sensor)
        {
            // A model of another type becomes null through the as cast and is rejected like a
            // missing one.
            var result = _deviceModelManager.GetDeviceModelFor(sensor) as TDeviceModel;
            if (result is null)
            {
                throw new ArgumentNullException("No device model found for device [" + sensor.Identity.UniqueId + "].");
            }

            return result;
        }

        private void SetTitles(ISensor ioSensor)
        {
            var pluginText = _textProvider.TextsFor<TDeviceModel>();

            // Without texts for TDeviceModel the previous titles are kept.
            if (pluginText != null)
            {
                PageDisplayName = pluginText.GetPluginTitle(ioSensor);
                _sideBarTitle = pluginText.GetSidebarTitle(ioSensor);
                _toolTip = pluginText.GetToolTip(ioSensor);
            }
        }
    }
}
