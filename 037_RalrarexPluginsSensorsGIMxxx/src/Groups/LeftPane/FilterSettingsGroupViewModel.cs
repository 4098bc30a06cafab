/*
 * Builds the filter-settings group shown alongside the slope documents derived from
 * DocViewModelBase. Its sections depend on which filter parameters the device model reports. A
 * standalone cut-off frequency box comes first, then the acceleration, rotation and process-data
 * sections, each added only when that filter's type parameter is present. Inside a section, the
 * filter type is edited through a combo box, and the order and cut-off frequencies through text
 * boxes bound to the model's parameters.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Plugins.Sensors.GIMxxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

using DocViewModelBase = Ralrarex.Plugins.Sensors.GIMxxx.Docs.DocViewModelBase;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Groups.LeftPane
{
    public class FilterSettingsGroupViewModel : DeviceGroupBaseViewModel<GIMxxxDeviceModelBase>
    {
        /// <inheritdoc />
        public FilterSettingsGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.FilterSettings;

        public override int SortingIndex => 5;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The diagnosis document derives from DeviceDocBaseViewModel directly, not from this
            // base, so this group is not shown with it.
            return doc is DocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The general cut-off frequency sits in an untitled section and appears only when the
            // model has that parameter.
            if (DeviceModel.HasParameter<FilterCutoffFrequencyParameter>())
            {
                AddSection(new DeviceGroupEmptySectionViewModel())
                    .AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(
                            "Cut-off frequency",
                            DeviceModel.GetParameter<FilterCutoffFrequencyParameter>())
                    );
            }

            // Only the type parameter is checked. The order and upper cut-off parameters are then
            // fetched without their own checks, so this code relies on any model with the
            // acceleration type parameter also having those two.
            if (DeviceModel.HasParameter<AccelerationFilterTypeParameter>())
            {
                var accelerationSection = AddSection(new DeviceGroupSectionViewModel("Acceleration"));
                accelerationSection.AddComponent(
                        new DeviceGroupTextAndComboBoxViewModel(
                            DeviceModel.GetParameter<AccelerationFilterTypeParameter>())
                    );
                accelerationSection.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(
                            "Filter order",
                            DeviceModel.GetParameter<AccelerationFilterOrderParameter>())
                    );
                accelerationSection.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(
                            "Upper cut-off frequency",
                            DeviceModel.GetParameter<AccelerationFilterUpperCutOffFrequencyParameter>())
                    );
            }

            // Rotation is the only section that adds a lower cut-off frequency next to the upper
            // one; as with acceleration, only its type parameter is checked.
            if (DeviceModel.HasParameter<RotationFilterTypeParameter>())
            {
                var rotationSection = AddSection(new DeviceGroupSectionViewModel("Rotation"));
                rotationSection.AddComponent(
                        new DeviceGroupTextAndComboBoxViewModel(
                            DeviceModel.GetParameter<RotationFilterTypeParameter>())
                    );
                rotationSection.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(
                            "Filter order",
                            DeviceModel.GetParameter<RotationFilterOrderParameter>())
                    );
                rotationSection.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(
                            "Upper cut-off frequency",
                            DeviceModel.GetParameter<RotationFilterUpperCutOffFrequencyParameter>())
                    );
                rotationSection.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(
                            "Lower cut-off frequency",
                            DeviceModel.GetParameter<RotationFilterLowerCutOffFrequencyParameter>())
                    );
            }

            // Process data follows the acceleration layout of type, order and upper cut-off
            // frequency, again guarded only by its type parameter.
            if (DeviceModel.HasParameter<ProcessDataFilterTypeParameter>())
            {
                var processDataSection = AddSection(new DeviceGroupSectionViewModel("Process data"));
                processDataSection.AddComponent(
                        new DeviceGroupTextAndComboBoxViewModel(
                            DeviceModel.GetParameter<ProcessDataFilterTypeParameter>())
                    );
                processDataSection.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(
                            "Filter order",
                            DeviceModel.GetParameter<ProcessDataFilterOrderParameter>())
                    );
                processDataSection.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(
                            "Upper cut-off frequency",
                            DeviceModel.GetParameter<ProcessDataFilterUpperCutOffFrequencyParameter>())
                    );
            }
        }
    }
}
