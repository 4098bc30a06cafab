/*
 * Fills the identification group of an SDL sensor from its identity and from string variables
 * found by index, and lets the user edit the application tag and write it back. UpdateCurrentItem
 * copies the values into plain properties that raise no notifications of their own, then calls
 * Refresh so the view rereads them. The edit box rejects an empty tag and passes confirmed text to
 * SaveApplicationTag, which updates the box and writes the variable to the device.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Sdl
{
    public class SdlSensorInfoGroupViewModel : GroupContentViewModelBase
    {
        /// <summary>
        /// Indexes compared against each variable's Item.Index to find the string variables shown
        /// in this group.
        /// </summary>
        private const int SerialNumberString = 0xF18C;
        private const int SoftwareVersionString = 0xF181;
        private const int ManufacturingDateString = 0xF18B;
        private const int ApplicationTagString = 0x1307;

        public SdlSensorInfoGroupViewModel(IDeviceModelManager deviceModelManager)
        {
            // Confirmed input goes to SaveApplicationTag only after the validator accepts it as a
            // non-empty string.
            ApplicationTagVm = new EditBoxViewModel
            {
                InputConfirmationCallback = SaveApplicationTag,
                InputValidator = new StringNotEmptyInputValidator(),
            };
        }

        public EditBoxViewModel ApplicationTagVm { get; }

        private ISdlSensor Sensor => CurrentItem?.ItemModel as ISdlSensor;

        public override int SortingIndex => 0;

        public override string DisplayName => GroupTitles.Identification;

        public string Name { get; set; }

        public string ManufacturingDate { get; set; }

        public string SoftwareRevision { get; set; }

        public string SerialNumber { get; set; }

        public string ProductId { get; set; }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is SdlSensorTopologyDocViewModel;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            if(Sensor != null)
            {
                // A sensor whose identity is not an SdlSensorIdentity leaves every field
                // unchanged, and the early return also skips Refresh.
                if (!(Sensor.Identity is SdlSensorIdentity identity)) return;

                Name = Sensor.Identity.Name;
                ProductId = identity.ProductId.ToString();

                // FirstOrDefault with the as-cast gives null when no variable has the index or the
                // match is not a string variable, and the null-conditional then leaves the field
                // null.
                var serialNumberVariable = Sensor.Variables.FirstOrDefault(x => x.Item.Index == SerialNumberString) as IStringSensorVariable;
                SerialNumber = serialNumberVariable?.Value;

                var softwareVersionVariable = Sensor.Variables.FirstOrDefault(x => x.Item.Index == SoftwareVersionString) as IStringSensorVariable;
                SoftwareRevision = softwareVersionVariable?.Value;

                var manufacturingDateVariable = Sensor.Variables.FirstOrDefault(x => x.Item.Index == ManufacturingDateString) as IStringSensorVariable;
                ManufacturingDate = manufacturingDateVariable?.Value;

                var applicationTagVariable = Sensor.Variables.FirstOrDefault(x => x.Item.Index == ApplicationTagString) as IStringSensorVariable;
                ApplicationTagVm.SetText(applicationTagVariable?.Value);
                // Each time a sensor is loaded, the edit box is switched out of editing mode.
                ApplicationTagVm.IsEditing = false;
            }
            Refresh();
        }

        private void SaveApplicationTag(string appTag)
        {
            if (Sensor != null)
            {
                var variable = Sensor.Variables.FirstOrDefault(x => x.Id.Equals(ApplicationTagString)) as IStringSensorVariable;
                // The edit box takes the new text before the write and keeps it even when no
                // matching string variable is found.
                ApplicationTagVm.SetText(appTag);
                ApplicationTagVm.IsEditing = false;
                if (variable != null)
                {
                    // The value is assigned first so that WriteToDevice sends the confirmed tag.
                    variable.Value = appTag;
                    variable.WriteToDevice();
                }
            }

            Refresh();
        }
    }
}
