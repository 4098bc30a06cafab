/*
 * Builds the settings group, which matches the settings monitoring and parametrization documents.
 * It fills itself with titled sections for units, response delay and a simulation menu. The
 * pressure unit section is added only when the model reports IsPressureSensor, so other models get
 * three sections. Each section is filled through the object AddSection returns.
 */
namespace Ralrarex.Plugins.Sensors.Pxxx.Groups.LeftPane
{
    using Docs.Monitoring.SubDocs;
    using Docs.Parametrization.SubDocs;
    using Common.PluginInterfaces.AddOn;
    using Common.PluginInterfaces;
    using Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
    using Visuals.SensorPlugin.Groups;
    using Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
    using Parameters;

    public class SettingsGroupViewModel : DeviceGroupBaseViewModel<PxxxDeviceModelBase>
    {
        public SettingsGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Settings;

        /// <summary>
        /// Fixed value 1, lower than the 4 of the display group and the 6 of the digital output
        /// group.
        /// </summary>
        public override int SortingIndex { get { return 1; } }


        /// <summary>
        /// Only the runtime type of doc matters; item is ignored and a null doc yields false.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is SettingsMonitoringDocViewModel ||
                   doc is SettingsParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // This check runs before any other section is added, so when the pressure unit section
            // exists it is added first.
            if (DeviceModel.IsPressureSensor)
            {
                AddSection(new DeviceGroupSectionViewModel("Pressure unit")).AddComponent(new DeviceGroupRadioButtonsViewModel (DeviceModel.GetParameter<IPressureUnitParameter>()));
            }
            AddSection(new DeviceGroupSectionViewModel("Temperature unit")).AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<ITemperatureUnitParameter>()));
            AddSection(new DeviceGroupSectionViewModel("Response delay")).AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IResponseDelayParameter>()));
            // The section is kept in a variable because four rows go into it, unlike the
            // single-row sections above.
            var simulationMenuSection = AddSection(new DeviceGroupSectionViewModel("Simulation menu"));
            simulationMenuSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IInputSimulationParameter>()));
            simulationMenuSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IInputSimulationValueParameter>()));
            // These two rows pass a label string ahead of the parameter, unlike every other row in
            // this method.
            simulationMenuSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel("4-20mA output", DeviceModel.GetParameter<IFourToTwentyMaOutputSimulationParameter>()));
            simulationMenuSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel("4-20mA output value", DeviceModel.GetParameter<IFourTwentyMaOutputSimulationValueParameter>()));
        }
    }
}
