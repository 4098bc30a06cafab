/*
 * Builds the right-pane measurement group for FlexCom sensors shown next to the input/output and
 * local user interface parametrization documents. It adds a trigger-mode section with two bit
 * indicators and a PWM-mode section with the scaled measurement value. Each section is added only
 * when the device has the parameter that guards it. Each section is visible only while
 * CalculatedOutputModeParameter is in the matching state.
 */
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.RightPane.LxFS
{
    public class LxfsMeasurementGroupViewModel : DeviceGroupBaseViewModel<CleverLevelFlexDeviceModelBase>
    {
        public LxfsMeasurementGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Measurement;
        public override int SortingIndex => 2;

        /// <summary>
        /// Places the group on the alternative pane, as MeasurementGroupViewModel also does.
        /// </summary>
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return item.ItemModel is FlexComSensor &&
                   doc is InputOutputParametrizationDocViewModel or LocalUserInterfaceParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The presence of MeasureDetectStateParameter guards the whole section, while the
            // indicators read MeasureStateParameter and CalculatedOutputParameter and visibility
            // reads CalculatedOutputModeParameter.
            if (DeviceModel.HasParameter<MeasureDetectStateParameter>())
            {
                var triggerMode = AddSection(new DeviceGroupSectionViewModel("Trigger mode"));

                var measureDetectStatesIndicator = AddComponent(
                        new DeviceGroupTextAndParameterIndicatorViewModel(DeviceModel.GetParameter<MeasureStateParameter>()));

                // Only bit 0 of the value is tested: 6 (binary 110) shows the inactive color, 7
                // (binary 111) the active one. The two predicates together cover every int, and no
                // text is shown for either.
                measureDetectStatesIndicator.States.Add(new StateIndicatorState<int>(
                    i => (i & 1) == 0,
                    string.Empty, SignalColors.InActiveColor));

                measureDetectStatesIndicator.States.Add(new StateIndicatorState<int>(
                            i => (i & 1) != 0,
                            string.Empty, SignalColors.ActiveColor));

                triggerMode.AddComponent(measureDetectStatesIndicator);

                var calculatedOutputIndicator = AddComponent(
                    new DeviceGroupTextAndParameterIndicatorViewModel(DeviceModel.GetParameter<CalculatedOutputParameter>()));

                // Colors are swapped compared with the measure indicator: a clear bit 0, e.g.
                // value 2, shows the active color, and a set bit 0 shows the inactive one.
                calculatedOutputIndicator.States.Add(new StateIndicatorState<int>(
                    i => (i & 1) == 0,
                    string.Empty, SignalColors.ActiveColor));

                calculatedOutputIndicator.States.Add(new StateIndicatorState<int>(
                            i => (i & 1) != 0,
                            string.Empty, SignalColors.InActiveColor));

                triggerMode.AddComponent(calculatedOutputIndicator);

                // The section shows only while the calculated output mode is TriggerMode.
                triggerMode.VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<CalculatedOutputModeParameter>(),
                    CalculatedOutputModeParameter.States.TriggerMode);
            }

            if (DeviceModel.HasParameter<ActualMeasureValueScaledParameter>())
            {
                var pwmMode = AddSection(new DeviceGroupSectionViewModel("PWM mode"));

                pwmMode.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                    DeviceModel.GetParameter<ActualMeasureValueScaledParameter>()));

                // The PWM section shows only in PwmMode instead.
                pwmMode.VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<CalculatedOutputModeParameter>(),
                    CalculatedOutputModeParameter.States.PwmMode);
            }
        }
    }
}
