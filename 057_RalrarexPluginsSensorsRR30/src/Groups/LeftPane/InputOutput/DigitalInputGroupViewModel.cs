/*
 * Builds the digital input group for every input/output document, with one section holding radio
 * buttons for the digital input mode parameter. That section is created only when the device model
 * carries InputModeAddition. For other devices the group is still associated but has no
 * components.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30.Additions;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases.InputOutput;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.RR30.Groups.LeftPane.InputOutput
{
    /// <inheritdoc />
    public class DigitalInputGroupViewModel : DeviceGroupBaseViewModel<RR30DeviceModelBase>
    {
        /// <inheritdoc />
        public DigitalInputGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override int SortingIndex
        {
            // 1 here versus 0 for the analog output group, which matches the same document type.
            get { return 1; }
        }

        /// <inheritdoc />
        public override string DisplayName
        {
            get { return GroupTitles.DigitalInput; }
        }

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Unlike the analog output group, no device-model condition is checked here, so the
            // group is associated even when it ends up empty.
            return doc is InputOutputDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Returning early adds no section, leaving the group without components.
            if (!DeviceModel.HasAddition<InputModeAddition>())
            {
                return;
            }

            var section = AddSection(new DeviceGroupSectionViewModel(GroupTitles.DigitalInput));
            // The mode parameter is fetched only on this path, after the addition check has
            // passed.
            section.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<IDigitalInputModeParameter>()));
        }
    }
}
