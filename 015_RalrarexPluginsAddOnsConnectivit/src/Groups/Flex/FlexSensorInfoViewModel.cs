/*
 * Shows the identity of the current flex sensor (serial, product, revisions, production date,
 * application tag) and lets the user switch its display name to the application-tag name.
 * UpdateCurrentItem copies trimmed identity fields into bindable properties and decides whether
 * the tag toggle is offered. It then calls InitializeSensorName, which reads the current name from
 * the name service and derives the toggle state from it. Toggling renames the sensor through the
 * name service and reruns that step, so the toggle and ProductName follow the stored name rather
 * than the click.
 */
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.Names;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
    public class FlexSensorInfoViewModel : GroupContentViewModelBase
    {
        /// <summary>
        /// Passed to the name service as the sensor's new name when the tag button is checked. It
        /// is also the key into the device-name dictionary for telling whether that name is
        /// currently in use.
        /// </summary>
        public const string ApplicationSpecificTagName = "@$_APPLICATION_SPECIFIC_TAG";

        private readonly INameService _nameService;
        private string _applicationSpecificTag;
        private string _firmwareRevision;
        private string _hardwareRevision;
        private bool _isApplicationTagButtonChecked;
        private bool _isApplicationTagButtonVisible;
        private string _productId;
        private string _productName;
        private string _serial;
        private string _productionDate;
        public FlexSensorInfoViewModel(INameService nameService)
        {
            _nameService = nameService;
        }

        public string Serial
        {
            get => _serial;
            private set => Set(ref _serial, value);
        }

        public string ProductName
        {
            get => _productName;
            private set => Set(ref _productName, value);
        }

        public string ProductId
        {
            get => _productId;
            private set => Set(ref _productId, value);
        }

        public string HardwareRevision
        {
            get => _hardwareRevision;
            private set => Set(ref _hardwareRevision, value);
        }

        public string FirmwareRevision
        {
            get => _firmwareRevision;
            private set => Set(ref _firmwareRevision, value);
        }

        public string ApplicationSpecificTag
        {
            get => _applicationSpecificTag;
            private set => Set(ref _applicationSpecificTag, value);
        }

        public string ProductionDate
        {
            get => _productionDate;
            private set => Set(ref _productionDate, value);
        }

        public override string DisplayName => "Device Info";

        /// <summary>
        /// Null when there is no current item or its model is not an IFlexSensor, which makes
        /// UpdateCurrentItem return early.
        /// </summary>
        private IFlexSensor Sensor => CurrentItem?.ItemModel as IFlexSensor;

        public bool IsApplicationTagButtonVisible
        {
            get => _isApplicationTagButtonVisible;
            private set => Set(ref _isApplicationTagButtonVisible, value);
        }

        public bool IsApplicationTagButtonChecked
        {
            get => _isApplicationTagButtonChecked;
            set
            {
                if (_isApplicationTagButtonChecked != value)
                {
                    _isApplicationTagButtonChecked = value;
                    // Checked renames the sensor to the tag constant, and unchecked restores the
                    // name from its identity. Sensor is not null-checked here, so a flex sensor
                    // must be current when the toggle changes.
                    _nameService.Rename(Sensor, _isApplicationTagButtonChecked ? ApplicationSpecificTagName : Sensor.Identity.Name);
                    // Re-reads the name so the checked state and ProductName show what the name
                    // service actually holds after the rename.
                    InitializeSensorName();

                }
            }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is FlexSensorTopologyDocViewModel;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {

            base.UpdateCurrentItem(item);
            var flexDeviceIdentity = Sensor?.Identity as FlexDeviceIdentity;
            // Without a FlexDeviceIdentity the method returns before setting any property, so the
            // values for the previous item stay shown.
            if (flexDeviceIdentity == null)
            {
                return;
            }

            Serial = flexDeviceIdentity.SerialNumber.Trim();
            ProductName = flexDeviceIdentity.Name.Trim();
            ProductId = flexDeviceIdentity.ProductId.Trim();
            HardwareRevision = flexDeviceIdentity.HwVersion?.Trim();
            FirmwareRevision = flexDeviceIdentity.FirmwareVersion?.Trim();
            ProductionDate = flexDeviceIdentity.ProductionDate?.Trim();
            // Null or whitespace tags are passed through unchanged; only non-blank tags are
            // trimmed.
            ApplicationSpecificTag = string.IsNullOrWhiteSpace(flexDeviceIdentity.ApplicationTag)
                ? flexDeviceIdentity.ApplicationTag
                : flexDeviceIdentity.ApplicationTag.Trim();
            // The tag button is offered only when the sensor exposes a variable whose Id is
            // "ApplicationTag".
            IsApplicationTagButtonVisible = Sensor.Variables.Any(x => x.Id.Equals("ApplicationTag"));
            InitializeSensorName();
        }
            
        private void InitializeSensorName()
        {
            var dictAppTag = _nameService.GetDeviceNames(Sensor) ?? new System.Collections.Specialized.StringDictionary();
            var name = _nameService.GetName(Sensor);   
            // Writes the field directly so the setter's rename does not run. The button counts as
            // checked only when it is visible and the current name equals the dictionary entry
            // under the tag key.
            _isApplicationTagButtonChecked = IsApplicationTagButtonVisible && name == dictAppTag[ApplicationSpecificTagName];
            // Replaces the identity name set earlier in UpdateCurrentItem with the name service's
            // current name.
            ProductName = name;
            // These notifications are raised by hand because the checked field was set without
            // going through its setter.
            NotifyOfPropertyChange(nameof(IsApplicationTagButtonVisible));
            NotifyOfPropertyChange(nameof(IsApplicationTagButtonChecked));
        }
    }
}
