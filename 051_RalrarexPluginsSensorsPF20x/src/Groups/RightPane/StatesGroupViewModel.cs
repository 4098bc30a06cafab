/*
 * Builds the "States" group on the alternative pane, made of three text-and-indicator rows for
 * output 1, output 2 and the flow unstable bit. Whether the group appears depends only on the type
 * of the doc view model. InitializeDeviceGroupComponents reads three signals from DeviceModel,
 * binds each one as a state signal to its own row, and gives every row a two-entry table that maps
 * the raw values 0 and 1 to colors.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Navigation;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.Monitoring.Statistics;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.PF20x.Docs.Bases;
using Ralrarex.Plugins.Sensors.PF20x.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.SignalVisualization;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.PF20x.Groups.RightPane
{
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<IPF20xDeviceModel>
    {
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

        public override string DisplayName => GroupTitles.States;

        /// <summary>
        /// Позиция в отображении групп слева-направо, списка параметров. Значение "0" означает, что группа должна
        /// стоять первой (до группы параметров). Значение "2" означает - после сигналов.
        /// </summary>
        public override int SortingIndex => 1;
        
        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// Only the doc's type decides the result, and item is ignored. Because `is` also matches
        /// subclasses, a doc derived from one of the three base classes or from
        /// SaveAndRestoreParametersDocViewModel shows this group too.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is FlowSpeedAndTemperatureDocViewModelBase
                || doc is Output1DocViewModelBase
                || doc is Output2DocViewModelBase
                || doc is SaveAndRestoreParametersDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Direct casts are used here and in the rows below. A DeviceModel that does not
            // implement ISignalContainer, or a non-null signal that does not implement
            // IStateSignal, throws InvalidCastException.
            var output1Signal = ((ISignalContainer)DeviceModel).GetSignal<IOutput1Signal>();
            var output2Signal = ((ISignalContainer)DeviceModel).GetSignal<IOutput2Signal>();
            var flowUnstableSignal = ((ISignalContainer)DeviceModel).GetSignal<IFlowUnstableSignal>();

            // Состояние выхода 1
            var output1StateComponent = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(
                new DeviceGroupTextAndStateIndicatorViewModel("Output 1 state", (IStateSignal)output1Signal));

            // Both states have empty text, so the indicator tells 0 from 1 only by color: 0 is
            // drawn in InActiveColor and 1 in ActiveColor. Output 2 below uses the same pair.
            output1StateComponent.States.Add(
                new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));

            output1StateComponent.States.Add(
                new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            
            // Состояние выхода 2
            var output2StateComponent = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(
                new DeviceGroupTextAndStateIndicatorViewModel("Output 2 state", (IStateSignal)output2Signal));

            output2StateComponent.States.Add(
                new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));

            output2StateComponent.States.Add(
                new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            
            // Состояние флага "Flow unstable bit"
            var flowUnstableSignalStateComponent = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(
                new DeviceGroupTextAndStateIndicatorViewModel("Flow unstable bit", (IStateSignal)flowUnstableSignal));

            flowUnstableSignalStateComponent.States.Add(
                new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));

            // Unlike the two outputs, a set flow unstable bit (value 1) is drawn in AlertColor,
            // which marks it as a warning rather than a normal active state.
            flowUnstableSignalStateComponent.States.Add(
                new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
        }
    }
}
