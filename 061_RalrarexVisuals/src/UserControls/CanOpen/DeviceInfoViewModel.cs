/*
 * A device info panel that fills its read-only fields from the selected CanOpen device and lets
 * the user rename the device through an edit box backed by the name service. Each time the current
 * item changes, the edit box and the identity fields are updated, then the view is refreshed.
 * Confirming the edit box writes the new name through the name service for whichever device is
 * current at that moment.
 */
using System.ComponentModel;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    public sealed class DeviceInfoViewModel : GroupContentViewModelBase
    {
        private readonly INameService _nameService;

        public DeviceInfoViewModel(INameService nameService, int sortingIndex)
        {
            _nameService = nameService;
            SortingIndex = sortingIndex;

            DeviceNameVm = new EditBoxViewModel
            {
                InputConfirmationCallback = SaveSensorName,
                InputValidator = new StringNotEmptyInputValidator()
            };
        }

        public override string DisplayName => "Device Info";
        public string BaudRate { get; private set; }
        public int NodeId { get; private set; }
        public string DeviceType { get; private set; }
        public string SerialNumber { get; private set; }
        public string VendorId { get; private set; }
        public string ProductCode { get; private set; }
        public string RevisionNumber { get; private set; }
        public string SoftwareVersion { get; private set; }
        public EditBoxViewModel DeviceNameVm { get; }

        public override void Dispose()
        {
            DeviceNameVm?.Dispose();
            base.Dispose();
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Items that are not CanOpen devices leave every field at its previous value, but the
            // view is still refreshed below.
            if (item.ItemModel is ICanOpenDevice iodd)
            {
                // DefaultText is the identity name, while the displayed text is the name the name
                // service returns for this device.
                DeviceNameVm.DefaultText = iodd.Identity.Name;
                DeviceNameVm.SetText(_nameService.GetName(iodd), false);

                if (iodd.Identity is CanOpenDeviceIdentity canOpenIdentity)
                {
                    BaudRate = iodd.Configuration.BaudRate.GetDescription();
                    NodeId = iodd.Configuration.NodeId;
                    // Numeric identity values are shown as uppercase hex with a 0x prefix, so a
                    // vendor id of 255 becomes "0xFF".
                    DeviceType = $"0x{canOpenIdentity.DeviceType:X}";
                    VendorId = $"0x{canOpenIdentity.VendorId:X}";
                    ProductCode = $"0x{canOpenIdentity.ProductCode:X}";
                    RevisionNumber = $"0x{canOpenIdentity.RevisionNumber:X}";
                    SerialNumber = canOpenIdentity.SerialNumber;
                    SoftwareVersion = canOpenIdentity.SoftwareVersion;
                }
            }

            Refresh();
        }

        private void SaveSensorName(string sensorName)
        {
            // The rename applies to whatever item is current when the user confirms, not the item
            // that was current when editing began.
            if (CurrentItem?.ItemModel is ICanOpenDevice iodd)
            {
                _nameService.Rename(iodd, sensorName);

                // An empty name still goes to Rename; the box then shows the identity name again
                // instead of staying blank.
                if (string.IsNullOrEmpty(sensorName))
                {
                    DeviceNameVm.SetText(iodd.Identity.Name, false);
                }
            }

            Refresh();
        }
    }
}
