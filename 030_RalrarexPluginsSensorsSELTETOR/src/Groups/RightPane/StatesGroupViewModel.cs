/*
 * Builds the right-pane group of state indicators for both switching signal channels, the quality
 * bit and the alarm bit. It fetches four state signals from the device model and wraps each in a
 * labelled indicator row. Every row gets a table that maps the signal values 0 and 1 to a color
 * with empty text. It has the lowest SortingIndex of the right-pane groups and is tied to the same
 * eight document types.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization.SubDocs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.RightPane
{
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.States;

        public override int SortingIndex => 1;

        public override bool IsOnAlternativePane { get; } = true;

        /// <summary>
        /// The same eight document types as the condition data and process-data-out groups, with
        /// the item argument unused.
        /// </summary>
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            return doc is Ssc1DocViewModelBase ||
                   doc is Ssc2DocViewModelBase ||
                   doc is AnalogOutputDocViewModelBase ||
                   doc is SioDocViewModelBase ||
                   doc is SensorAdjustmentDocViewModelBase ||
                   doc is DataAcquisitionDocViewModelBase ||
                   doc is SaveAndRestoreParametersDocViewModel ||
                   doc is DiagnosisDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Here signal3 is the alarm state and signal4 the quality bit. The numbering follows
            // fetch order, not the order in which rows are added below.
            var signal1 = DeviceModel.GetSignal<Ssc1StateSignal>();
            var signal2 = DeviceModel.GetSignal<Ssc2StateSignal>();
            var signal3 = DeviceModel.GetSignal<AlarmStateSignal>();
            var signal4 = DeviceModel.GetSignal<QualityBitStateSignal>();

            // AddComponent hands back the added row, whose States list is filled right after with
            // one entry per expected signal value.
            var deviceGroupTextAndStateIndicatorViewModel1 = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("SSC 1 state", signal1));

            // For each channel, 0 maps to InActiveColor and 1 to ActiveColor. Each state's text is
            // string.Empty, so the label passed to the row constructor is the only text given.
            deviceGroupTextAndStateIndicatorViewModel1.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            deviceGroupTextAndStateIndicatorViewModel1.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

            var deviceGroupTextAndStateIndicatorViewModel2 = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("SSC 2 state", signal2));

            deviceGroupTextAndStateIndicatorViewModel2.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            deviceGroupTextAndStateIndicatorViewModel2.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

            // The quality bit row is added third, before the alarm row, even though its signal is
            // signal4.
            var deviceGroupTextAndStateIndicatorViewModel3 = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Quality bit", signal4));

            // Unlike the channel rows, the quality bit maps 0 to OkColor and 1 to AlertColor.
            deviceGroupTextAndStateIndicatorViewModel3.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.OkColor));
            deviceGroupTextAndStateIndicatorViewModel3.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));

            var deviceGroupTextAndStateIndicatorViewModel4 = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Alarm bit", signal3));

            // The alarm row mixes both schemes, with 0 shown as InActiveColor and 1 as AlertColor.
            deviceGroupTextAndStateIndicatorViewModel4.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            deviceGroupTextAndStateIndicatorViewModel4.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
        }
    }
}
