/*
 * Builds the left-pane signal processing group for any data acquisition document, whether
 * monitoring or not. InitializeDeviceGroupComponents adds a measurement mode section with radio
 * buttons only when the device model has that parameter. It then always adds a filter options
 * section that holds a perturbation time text box and a process value filter mode combo box.
 */
using Ralrarex.Plugins.Sensors.O500.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;

namespace Ralrarex.Plugins.Sensors.O500.Groups.LeftPane.DataAcquisition
{
    public class SignalProcessingGroupViewModel : DeviceGroupBaseViewModel<O500DeviceModelBase>
    {
        public override string DisplayName => GroupTitles.SignalProcessing;

        public override int SortingIndex => 1;

        public SignalProcessingGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        /// <summary>
        /// Matching on the shared DataAcquisitionDocViewModelBase makes the group appear for every
        /// document derived from it, including DataAcquisitionMonitoringDocViewModel.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Models without MeasurementModeParameter get no measurement mode section, while the
            // filter section below is added either way.
            if (DeviceModel.HasParameter<MeasurementModeParameter>())
            {
                var measurementModeSection = AddSection(new DeviceGroupSectionViewModel("Measurement mode"));
                var measurementModeComponent = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<MeasurementModeParameter>());
                measurementModeSection.AddComponent(measurementModeComponent);
            }

            //Filter options
            var filterOptionsSection = AddSection(new DeviceGroupSectionViewModel("Filter options"));

            filterOptionsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<PerturbationTimeParameter>()));
            filterOptionsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ProcessValueFilterModeParameter>()));
        }
    }
}
