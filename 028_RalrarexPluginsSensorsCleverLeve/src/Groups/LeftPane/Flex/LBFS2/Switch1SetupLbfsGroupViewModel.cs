/*
 * Supplies the parameters for the switch 1 setup group of a CleverLevel 3014 flex device, on top
 * of SwitchSetupLbfsGroupViewModelBase. SetupParameters fills inherited fields with period time,
 * switch 1 output function, SSC1 switch mode, window min and max, hysteresis, polarity and
 * response delay. It also builds two visibility conditions on the output function parameter.
 * SetupRelevantParameterCollection lists the same eight parameters. The group is bound to the
 * switch 1 monitoring and parametrization documents.
 */
using System.Collections.Generic;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.LBFS2
{
    public class Switch1SetupLbfsGroupViewModel : SwitchSetupLbfsGroupViewModelBase
    {
        public Switch1SetupLbfsGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => Ralrarex.Visuals.SensorPlugin.Groups.GroupTitles.Switch1;

        /// <summary>
        /// Uses the same three ordered checks as the switch 1 output group: flex sensor, 3014
        /// device model, and switch 1 document. Any mismatch returns false.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            if (item.ItemModel is not IFlexSensor flexSensor)
            {
                return false;
            }

            if (DeviceModelManager.GetDeviceModelFor(flexSensor) is not CleverLevelFlexDeviceModel3014)
            {
                return false;
            }

            return doc is Docs.Monitoring.SubDocs.Switch.SubDocs.Switch1MonitoringDocViewModel
                or Docs.Parametrization.SubDocs.Switch.SubDocs.Switch1ParametrizationDocViewModel;
        }

        protected override void SetupParameters()
        {
            // The fields assigned here are inherited, since this class does not declare them.
            _periodTimeParam = DeviceModel.GetParameter<IPeriodTimeParameter>();
            _switchOutputFunctionParam = DeviceModel.GetParameter<ISwitch1OutputFunctionParameter>();
            // Switch mode, polarity and response delay come from the SSC1 parameter interfaces,
            // not switch-1-specific ones.
            _switchModeParam = DeviceModel.GetParameter<ISsc1SwitchModeParameter>();
            // Switch 1 window min and max fill the generic set point 1 and set point 2 fields.
            _setPoint1Param = DeviceModel.GetParameter<ISwitch1WindowMinParameter>();
            _setPoint2Param = DeviceModel.GetParameter<ISwitch1WindowMaxParameter>();
            _hysteresisParam = DeviceModel.GetParameter<ISwitch1HysteresisParameter>();
            _polarityParam = DeviceModel.GetParameter<ISsc1PolarityParameter>();
            _responseDelayParam = DeviceModel.GetParameter<ISsc1ResponseDelayParameter>();
            // Both conditions watch the same output function parameter, one keyed to the Ssc1Pwm
            // state and one to Ssc1State. Whatever uses them therefore follows the selected output
            // function.
            _pwmVisibilityCondition = new StateVisibilityCondition(_switchOutputFunctionParam, Switch1OutputFunctionParameter.States.Ssc1Pwm);
            _stateVisibilityCondition = new StateVisibilityCondition(_switchOutputFunctionParam, Switch1OutputFunctionParameter.States.Ssc1State);
        }

        /// <summary>
        /// Holds the same eight parameters in the same order as SetupParameters. A parameter added
        /// to one method and not the other would leave the two out of step.
        /// </summary>
        protected override void SetupRelevantParameterCollection()
        {
            _parameterCollection = new ParameterCollection(new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<IPeriodTimeParameter>(),
                DeviceModel.GetParameter<ISwitch1OutputFunctionParameter>(),
                DeviceModel.GetParameter<ISsc1SwitchModeParameter>(),
                DeviceModel.GetParameter<ISwitch1WindowMinParameter>(),
                DeviceModel.GetParameter<ISwitch1WindowMaxParameter>(),
                DeviceModel.GetParameter<ISwitch1HysteresisParameter>(),
                DeviceModel.GetParameter<ISsc1PolarityParameter>(),
                DeviceModel.GetParameter<ISsc1ResponseDelayParameter>()
            });
        }
    }
}
