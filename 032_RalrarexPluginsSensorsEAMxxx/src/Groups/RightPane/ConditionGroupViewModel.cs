/*
 * Shows a sensor's condition readings on the alternative pane as labelled numeric read-outs:
 * temperature, external supply voltage, battery voltage and operation time. IsGroupAssociatedWith
 * decides whether the group applies to an item in a document. It first filters on the document
 * type, then requires the sensor's device model to carry a DeviceConditionAddition.
 * InitializeDeviceGroupComponents then builds four sections from parameters read through the
 * inherited DeviceModel.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EAMxxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.EAMxxx.DeviceModelAdditions;
using Caliburn.Micro;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ralrarex.Plugins.Sensors.EAMxxx.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Groups.RightPane
{
    public class ConditionGroupViewModel : DeviceGroupBaseViewModel<IEAMxxxDeviceModelBase>
    {
        /// <summary>
        /// Used only by IsGroupAssociatedWith to look up the device model of the sensor being
        /// tested.
        /// </summary>
        private readonly IDeviceModelManager _deviceModelManager;

        public ConditionGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            _deviceModelManager = deviceModelManager;
        }

        public override string DisplayName => GroupTitles.ConditionData;

        /// <summary>
        /// Same index as DeviceInformationGroupViewModel; MeasurementGroupViewModel uses 0.
        /// </summary>
        public override int SortingIndex => 1;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Documents of any other type reject the group before the device model manager is
            // consulted.
            if (!(doc is ParametrizationDocViewModel || doc is DiagnosisDocViewModel || doc is SafetyDiagnosisDocViewModel || doc is MonitoringDocViewModel))
                return false;

            // A non-sensor item makes the pattern fail, so GetDeviceModelFor is not reached and
            // the result is false. The parameters below are fetched without HasParameter checks,
            // so this addition test is their only gate.
            return (item.ItemModel is ISensor sensor) && _deviceModelManager.GetDeviceModelFor(sensor).HasAddition<DeviceConditionAddition>();
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // AddSection returns the section it registered, and that returned object is the one
            // filled with components.
            var temperatureSection = AddSection(new DeviceGroupSectionViewModel("Temperature"));
            // Current, minimum and maximum temperature each become their own numeric read-out, in
            // that order.
            temperatureSection.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<DeviceTemperatureCurrentParameter>()));
            temperatureSection.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<DeviceTemperatureMinParameter>()));
            temperatureSection.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<DeviceTemperatureMaxParameter>()));

            var externalPowerSupplySection = AddSection(new DeviceGroupSectionViewModel("External power supply"));
            externalPowerSupplySection.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<ExternalSupplyVoltageCurrentParameter>()));
            externalPowerSupplySection.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<ExternalSupplyVoltageMinParameter>()));
            externalPowerSupplySection.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<ExternalSupplyVoltageMaxParameter>()));

            // Unlike temperature and supply voltage, the battery section holds only the current
            // value, with no min or max.
            var batterySection = AddSection(new DeviceGroupSectionViewModel("Battery voltage"));
            batterySection.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<BatteryVoltageCurrentParameter>()));

            // Current and total operation time share one section.
            var operationTimeSection = AddSection(new DeviceGroupSectionViewModel("Operation time"));
            operationTimeSection.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<OperationTimeCurrentParameter>()));
            operationTimeSection.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<OperationTimeTotalParameter>()));
        }
    }
}
