/*
 * General-settings group for every Slim FlexTop model except the 2203, which has its own group
 * with the same title and sorting index. It appears in Slim docs when the item's device model
 * derives from FlexTopExcept2203DeviceModelBase. It builds one OR-combined condition so the
 * temperature-unit selector shows only while the sensor type class is a 2-, 3- or 4-wire RTD. Only
 * the sensor type class is passed to the base class as the relevant parameter.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using InputSignalParameter = Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.InputSignalParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Groups
{
    public class GeneralGroupViewModel : ShowWhenAllReadGroupViewModelBase<FlexTopExcept2203DeviceModelBase>
    {
        public GeneralGroupViewModel(IDeviceModelManager deviceModelManager) 
            : base(deviceModelManager) { }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.GeneralSettings;

        /// <inheritdoc />
        public override int SortingIndex => 1;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is Docs.DocViewModelBase &&
            DeviceModelManager.GetDeviceModelFor(item.ItemModel as Common.Devices.ISensor) is FlexTopExcept2203DeviceModelBase;

        /// <inheritdoc />
        protected override void InitializeComponents()
        {
            // Each condition tests the same sensor-type-class parameter against one RTD wiring
            // state.
            var twoWireVisibility = new StateVisibilityCondition(
                DeviceModel.GetParameter<SensorTypeClassParameter>(),
                SensorTypeClassParameter.States.Rtd2Wire);

            var threeWireVisibility = new StateVisibilityCondition(
                DeviceModel.GetParameter<SensorTypeClassParameter>(),
                SensorTypeClassParameter.States.Rtd3Wire);

            var fourWireVisibility = new StateVisibilityCondition(
                DeviceModel.GetParameter<SensorTypeClassParameter>(),
                SensorTypeClassParameter.States.Rtd4Wire);

            // With the Or operator, one matching wiring state is enough to make the unit selector
            // visible.
            var visibilityCondition = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.Or,
                twoWireVisibility, threeWireVisibility, fourWireVisibility);

            // Only the 2202 and 2204 models get an editable sensor-type-class selector. On other
            // models the unit selector's visibility still depends on that parameter even though
            // the parameter is not shown.
            if (DeviceModel is FlexTop2202DeviceModel or FlexTop2204DeviceModel)
            {
                AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<SensorTypeClassParameter>()));
            }

            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<TemperatureUnitVirtualParameter>()))
                .AddVisibilityCondition(visibilityCondition);
        }

        /// <inheritdoc />
        protected override void SetupRelevantParameterCollection()
        {
            // The virtual temperature unit is not listed; the collection holds just the sensor
            // type class that the visibility conditions read.
            var parameterCollectionas = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<SensorTypeClassParameter>(),
            };

            _parameterCollection = new ParameterCollection(parameterCollectionas);
        }
    }
}
