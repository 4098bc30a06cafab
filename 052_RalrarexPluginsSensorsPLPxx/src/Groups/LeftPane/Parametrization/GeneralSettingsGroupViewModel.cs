/*
 * Builds the general settings panel for the data acquisition docs. It has a sensor setup section
 * with unit, mounting position, immersion sensitivity and teach-enable rows, and a damping section
 * with switch and immersion damping rows. Each section is added to the group first and tagged with
 * a help key. It is then filled with rows that each wrap a parameter fetched from DeviceModel by
 * interface.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.PLPxx.Parameters;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PLPxx.Groups.LeftPane.Parametrization
{
    public class GeneralSettingsGroupViewModel : PLPxxGroupViewModelBase
    {
        /// <summary>
        /// Held until InitializeDeviceGroupComponents, where each of the two sections gets its own
        /// help key.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public GeneralSettingsGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override string DisplayName => GroupTitles.GeneralSettings;

        /// <summary>
        /// Value 1, the lowest of the three groups in this folder, which use 2 and 3.
        /// </summary>
        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Returns true only for the two data acquisition doc types, the same pair that
            // LevelCorrectionGroupViewModel claims. The item argument is ignored, and a null doc
            // gives false.
            return doc is DataAcquisitionMonitoringDocViewModel ||
                   doc is DataAcquisitionParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            //Sensor setup
            DeviceGroupSectionViewModel sensorSetupSubGroup =
                AddComponent(new DeviceGroupSectionViewModel("Sensor setup"));
            _helpTipServiceAllocator.Assign(sensorSetupSubGroup, "PLPxx.DataAcquisition.SensorSetup");

            sensorSetupSubGroup.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IFillingLevelUnitParameter>()));

            sensorSetupSubGroup.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IMountingPositionParameter>()));

            // Immersion sensitivity is the only text box row in this section; the other three rows
            // are combo boxes.
            sensorSetupSubGroup.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IImmersionSensitivityParameter>()));

            sensorSetupSubGroup.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IQTeachEnabledParameter>()));

            //Damping
            DeviceGroupSectionViewModel dampingSubGroup =
                AddComponent(new DeviceGroupSectionViewModel("Damping"));
            _helpTipServiceAllocator.Assign(dampingSubGroup, "PLPxx.DataAcquisition.Damping");

            // Switch damping takes a text box, while immersion damping below uses a combo box.
            dampingSubGroup.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISwitchDampingParameter>()));

            dampingSubGroup.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IImmersionDampingParameter>()));
        }
    }
}
