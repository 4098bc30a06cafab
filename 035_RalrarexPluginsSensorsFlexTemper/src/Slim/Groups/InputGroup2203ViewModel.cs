/*
 * Builds the input-settings group for sensors whose device model is FlexTop2203DeviceModel. The
 * lower and upper range values are always shown. The cold-junction-compensation choice and the
 * sensor offset appear only for thermocouple input. The fixed compensation value appears only when
 * that choice is Fixed, and cable resistance only when it is External. A separate parameter
 * collection gathers the device parameters the group depends on, including some that have no
 * visible field.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Groups
{
    public class InputGroup2203ViewModel : ShowWhenAllReadGroupViewModelBase<FlexTop2203DeviceModel>
    {
        public InputGroup2203ViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.InputSettings;
        /// <summary>
        /// Fixed ordering key that places this group among the other groups of the view.
        /// </summary>
        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Both tests must pass: the document must derive from this plugin's own
            // DocViewModelBase, and the device model resolved for the item's sensor must be a
            // FlexTop2203DeviceModel.
            return doc is Docs.DocViewModelBase && DeviceModelManager.GetDeviceModelFor(item.ItemModel as Common.Devices.ISensor) is FlexTop2203DeviceModel;
        }

        protected override void InitializeComponents()
        {
            // These three conditions are built once and shared by several components, so a state
            // change in either parameter updates every field it gates.
            StateVisibilityCondition tcInput = new(DeviceModel.GetParameter<InputSignalParameter>(), InputSignalParameter.States.ThermoCouple);
            StateVisibilityCondition fixedInput = new(DeviceModel.GetParameter<ColdJunctionCompensationParameter>(), ColdJunctionCompensationParameter.States.Fixed);
            StateVisibilityCondition extInput = new(DeviceModel.GetParameter<ColdJunctionCompensationParameter>(), ColdJunctionCompensationParameter.States.External);

            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<DeviceModels.Parameters.FlexTop2203.UserLrvParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<DeviceModels.Parameters.FlexTop2203.UserUrvParameter>()));
            // Every field after the two range values requires thermocouple input. For example,
            // thermocouple input with External compensation shows the compensation choice, cable
            // resistance and sensor offset, and hides the fixed value.
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ColdJunctionCompensationParameter>())).AddVisibilityCondition(tcInput);
            // The fixed compensation value needs both thermocouple input and the Fixed
            // compensation state.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<UserFixedCjcCalculatedParameter>()))
                .AddVisibilityCondition(new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, [tcInput, fixedInput]));
            // Cable resistance needs both thermocouple input and the External compensation state.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<CableResistanceParameter>()))
                .AddVisibilityCondition(new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, [tcInput, extInput]));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<DeviceModels.Parameters.FlexTop2203.SensorOffsetCalculatedParameter>()))
                .AddVisibilityCondition(tcInput);
        }

        protected override void SetupRelevantParameterCollection()
        {
            // The input signal and the two table-length parameters are listed here even though no
            // component displays them; the input signal drives the visibility conditions above.
            List<IDeviceParameter> relevantParameters =
            [
                DeviceModel.GetParameter<DeviceModels.Parameters.FlexTop2203.UserLrvParameter>(),
                DeviceModel.GetParameter<DeviceModels.Parameters.FlexTop2203.UserUrvParameter>(),
                DeviceModel.GetParameter<CableResistanceParameter>(),
                DeviceModel.GetParameter<InputSignalParameter>(),
                DeviceModel.GetParameter<ColdJunctionCompensationParameter>(),
                DeviceModel.GetParameter<DeviceModels.Parameters.FlexTop2203.SensorOffsetCalculatedParameter>(),
                DeviceModel.GetParameter<TableLengthParameter>(),
                DeviceModel.GetParameter<CJCTableLengthParameter>()
            ];
            _parameterCollection = new ParameterCollection(relevantParameters);
        }
    }
}
