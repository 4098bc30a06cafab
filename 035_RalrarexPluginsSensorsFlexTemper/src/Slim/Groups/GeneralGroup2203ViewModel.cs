/*
 * General-settings group for the FlexTop 2203 model only. It appears in Slim docs when the item's
 * device model is FlexTop2203DeviceModel. It always shows the input-signal selector, and shows the
 * sensor-type and temperature-unit selectors only while the input signal is in the thermocouple
 * state. The parameter collection it hands the base class differs from what it displays: it adds
 * the table-length and CJC-table-length parameters and leaves out the virtual temperature unit.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using InputSignalParameter = Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.InputSignalParameter;
using TemperatureUnitVirtualParameter = Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.TemperatureUnitVirtualParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Groups
{
    public class GeneralGroup2203ViewModel : ShowWhenAllReadGroupViewModelBase<FlexTop2203DeviceModel>
    {
        public GeneralGroup2203ViewModel(IDeviceModelManager deviceModelManager) 
            : base(deviceModelManager) { }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.GeneralSettings;

        /// <inheritdoc />
        public override int SortingIndex => 1;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is Docs.DocViewModelBase && 
            DeviceModelManager.GetDeviceModelFor(item.ItemModel as Common.Devices.ISensor) is FlexTop2203DeviceModel;

        /// <inheritdoc />
        protected override void InitializeComponents()
        {
            // This single condition is shared by both dependent selectors, so they appear and hide
            // together.
            var thermocoupleVisibilityCondition = new StateVisibilityCondition(
                DeviceModel.GetParameter<InputSignalParameter>(),
                InputSignalParameter.States.ThermoCouple);

            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<InputSignalParameter>()));

            // AddComponent returns the added component, which lets the visibility condition be
            // chained onto it.
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<SensorTypeParameter>()))
                .AddVisibilityCondition(thermocoupleVisibilityCondition);

            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<TemperatureUnitVirtualParameter>()))
                .AddVisibilityCondition(thermocoupleVisibilityCondition);
        }

        /// <inheritdoc />
        protected override void SetupRelevantParameterCollection()
        {
            // Table lengths are listed here although no component displays them.
            var parameterCollectionas = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<InputSignalParameter>(),
                DeviceModel.GetParameter<SensorTypeParameter>(),
                DeviceModel.GetParameter<TableLengthParameter>(),
                DeviceModel.GetParameter<CJCTableLengthParameter>(),
            };

            _parameterCollection = new ParameterCollection(parameterCollectionas);
        }
    }
}
