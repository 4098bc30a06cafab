/*
 * Builds a stretched document for a CleverLevel device model that hosts a single diagram
 * component. Setup gathers the two output signals and both switches' polarity and settings
 * parameters, adds the measurement signal only when the device has one, and registers a diagram
 * view model built from that set. Activation re-wires the diagram's event handlers and refreshes
 * its analog output visibility, and deactivation unhooks them.
 */
#region

using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Plugins.Sensors.CleverLevel.Controls;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

#endregion

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs
{
    public sealed class OverviewDocViewModel : DeviceDocStretchBaseViewModel<CleverLevelDeviceModelBase>
    {
        /// <summary>
        /// Null until InitializeDeviceDocComponents runs, which is why every use below goes through
        /// a null-conditional call.
        /// </summary>
        private DiagramDocViewModel _diagramDocVm;

        /// <inheritdoc />
        public OverviewDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Overview;
        }

        /// <inheritdoc />
        public override int SortingIndex => 2;

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem page)
        {
            // Every item gives false, so this document is never matched to any associable item.
            return false;
        }

        /// <inheritdoc />
        protected override void ActivateContent()
        {
            // Disconnecting before connecting keeps handlers from being attached twice if
            // activation repeats without a deactivation in between.
            _diagramDocVm?.DisconnectEvents();
            _diagramDocVm?.ConnectEvents();
            _diagramDocVm?.UpdateAnalogOutputVisibility();
            base.ActivateContent();
        }

        /// <inheritdoc />
        protected override void DeactivateContent()
        {
            // Unhooks the diagram's events so it stops reacting while this document is inactive.
            _diagramDocVm?.DisconnectEvents();
            base.DeactivateContent();
        }

        /// <inheritdoc />
        protected override void InitializeDeviceDocComponents()
        {
            var setup = new DiagramDocParameterSet
            {
                Switching1Signal = DeviceModel.GetSignal<Output1Signal>(),
                Switching2Signal = DeviceModel.GetSignal<Output2Signal>(),

                Switch1OutputPolarityParameter = DeviceModel.GetParameter<Switch1OutputPolarityParameter>(),
                Switch2OutputPolarityParameter = DeviceModel.GetParameter<Switch2OutputPolarityParameter>(),
                Switch1OutputSettingsParameter = DeviceModel.GetParameter<Switch1OutputSettingsParameter>(),
                Switch2OutputSettingsParameter = DeviceModel.GetParameter<Switch2OutputSettingsParameter>()
            };

            // Optional signals
            if (DeviceModel.HasSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement
                .MeasurementNumericSignal>())
            {
                // Assigned only when the signal exists; otherwise MeasurementSignal keeps its
                // default in the parameter set.
                setup.MeasurementSignal = DeviceModel.GetSignal<Common.SensorPlugin.DeviceLayer.DeviceModel
                    .Signals.Implementations.Measurement.MeasurementNumericSignal>();
            }

            // The registered component is kept so the activate and deactivate overrides can reach
            // it.
            _diagramDocVm =
                AddDeviceDocComponent(new DiagramDocViewModel(DeviceModel, setup));
        }
    }
}
