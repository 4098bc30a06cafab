/*
 * Builds the States group on the alternative pane for the switch 1 and switch 2 monitoring and
 * parametrization docs, filling it with indicators read from the CleverLevel device model. The
 * group always lists the device status and LED status parameters. It then adds quality-bit and
 * switching-output indicators only for signals the model actually has attached. Each signal
 * indicator gets two states with empty labels: 0 is drawn in the inactive color and 1 in the OK
 * color.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.RightPane
{
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<CleverLevelDeviceModelBase>
    {
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => Visuals.SensorPlugin.Groups.GroupTitles.States;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// Membership depends only on the doc's type; the item argument is not consulted, so any of
        /// these four switch doc view models shows this group.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Switch1MonitoringDocViewModel ||
                   doc is Switch2MonitoringDocViewModel ||
                   doc is Switch1ParametrizationDocViewModel ||
                   doc is Switch2ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The LED parameter is fetched first but only added after device status, so the two
            // parameter rows are added in the order device status, then LED.
            var ledStatusParameter = DeviceModel.GetParameter<LedStatusParameter>();
            AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Device status:", DeviceModel.GetParameter<DeviceStateParameter>()));
            AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("LED", ledStatusParameter));

            // Asking IsSignalAttached first means a model without a quality-bit signal simply gets
            // no row, and GetSignal is only called for a signal known to be present.
            if (DeviceModel.IsSignalAttached<QualityBitStateSignal>())
            {
                var qbSignal = DeviceModel.GetSignal<QualityBitStateSignal>();
                var qbComponent = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Quality bit", qbSignal));
                // Value 0 shows the inactive color and 1 the OK color; the labels are empty, so
                // only the color carries meaning, and a value other than 0 or 1 has no matching
                // state here.
                qbComponent.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                qbComponent.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.OkColor));
            }

            // Same pattern for switching output 1: devices without this signal omit the row, and
            // 0/1 map to inactive/OK.
            if (DeviceModel.IsSignalAttached<Output1Signal>())
            {
                var output1Signal = DeviceModel.GetSignal<Output1Signal>();
                var output1Component = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Switching output 1", output1Signal));
                output1Component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                output1Component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.OkColor));
            }

            // Same pattern again for switching output 2, added last so it follows output 1 in the
            // group.
            if (DeviceModel.IsSignalAttached<Output2Signal>())
            {
                var output2Signal = DeviceModel.GetSignal<Output2Signal>();
                var output2Component = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Switching output 2", output2Signal));
                output2Component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                output2Component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.OkColor));
            }
        }
    }
}
