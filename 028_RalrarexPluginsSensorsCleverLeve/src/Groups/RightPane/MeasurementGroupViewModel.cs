/*
 * Builds the right-pane measurement group for CleverLevel documents whose device model has a
 * measurement signal. It adds a live value display for that signal and, while the switch-2 output
 * setting is in its 4-20 mA analog state, an output-current gauge. The gauge takes its value from
 * an AnalogOutputCalculator. This class feeds that calculator with the zoom range, the
 * reverse-output flag and each new measurement through parameter and signal handlers. Changes of
 * the output setting add or remove the gauge at run time, and Dispose detaches the handlers this
 * class subscribed itself.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Groups.RightPane.MeasurementValue;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Caliburn.Micro;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.RightPane
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<CleverLevelDeviceModelBase>
    {
        /// <summary>
        /// Gauge scale bounds in milliamperes. They are also passed to the calculator, so both use
        /// the same 4 to 20 range.
        /// </summary>
        private const float MinAmpere = 4f;
        private const float MaxAmpere = 20f;
        private readonly AnalogOutputCalculator _analogOutputCalculator;
        private AnalogZoomFromParameter _analogZoomFrom;
        private AnalogZoomToParameter _analogZoomTo;
        /// <summary>
        /// Non-null exactly while the gauge is part of the group; GaugeIsVisible tests this.
        /// </summary>
        private DeviceGroupTextAndSimpleGaugeViewModel? _gaugeVm;
        /// <summary>
        /// Set only while the gauge exists, because the signal is subscribed in AddGaugeVm and
        /// released in RemoveGauge.
        /// </summary>
        private INumericSignal? _measurementSignal;
        private IReverseAnalogOutputParameter? _reverseAnalogOutputParameter;

        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            _analogOutputCalculator = new AnalogOutputCalculator(MinAmpere, MaxAmpere);
        }

        public override string DisplayName => GroupTitles.Measurement;
        public override int SortingIndex => 0;
        public override bool IsOnAlternativePane => true;

        private bool GaugeShouldBeVisible
        {
            get => DeviceModel.HasParameter<Switch2OutputSettingsParameter>()
                   && DeviceModel.GetParameter<Switch2OutputSettingsParameter>().IsStateActive(SwitchOutputSettingsParameterBase.States.Analog4To20mA);
        }

        private bool GaugeIsVisible => _gaugeVm != null;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The check uses the document's device model, not this group's DeviceModel, so any
            // such document whose model has a measurement signal qualifies.
            return doc is DeviceDocBaseViewModel<CleverLevelDeviceModelBase> deviceDoc
                && deviceDoc.DeviceModel.HasSignal<MeasurementNumericSignal>();
        }

        public override void Dispose()
        {
            base.Dispose();

            // These null checks cover devices without the reverse parameter and a gauge that was
            // never added or was already removed.
            if (_reverseAnalogOutputParameter is not null)
            {
                _reverseAnalogOutputParameter.ValueChanged -= ReverseAnalogOutputParameter_ValueChanged;
            }

            if (_measurementSignal is not null)
            {
                _measurementSignal.Signaled -= MeasurementSignal_Signaled;
            }
        }

        protected override void InitializeDeviceGroupComponents()
        {
            if (DeviceModel.HasParameter<Switch2OutputSettingsParameter>())
            {
                AddToObservedParameters<Switch2OutputSettingsParameter>(DeviceModel.GetParameter<Switch2OutputSettingsParameter>(),
                    Switch2OutputSettingsParameter_ValueChanged);
            }

            if (DeviceModel.HasParameter<AnalogZoomFromParameter>())
            {
                _analogZoomFrom = AddToObservedParameters<AnalogZoomFromParameter>(DeviceModel.GetParameter<AnalogZoomFromParameter>(),
                    ZoomFromOrTo_Changed);

                _analogZoomTo = AddToObservedParameters<AnalogZoomToParameter>(DeviceModel.GetParameter<AnalogZoomToParameter>(),
                    ZoomFromOrTo_Changed);

                // Seeds the calculator with the current zoom values, so the gauge starts from the
                // present range rather than waiting for a change event.
                _analogOutputCalculator.SetZoom(_analogZoomFrom.Value, _analogZoomTo.Value);
            }

            if (DeviceModel.HasSignal<MeasurementNumericSignal>())
            {
                AddComponent(new MeasurementValueViewModel(DeviceModel.GetSignal<MeasurementNumericSignal>()));
            }

            // Same add-or-remove logic as Switch2OutputSettingsParameter_ValueChanged, applied to
            // the state found at initialization.
            if (GaugeShouldBeVisible && !GaugeIsVisible)
            {
                AddGaugeVm();
            }
            else if (!GaugeShouldBeVisible && GaugeIsVisible)
            {
                RemoveGauge();
            }
        }

        private void ZoomFromOrTo_Changed(object? sender, ValueChangedEventArgs<object> e)
        {
            _analogOutputCalculator.SetZoom(_analogZoomFrom.Value, _analogZoomTo.Value);
        }

        /// <summary>
        /// Example: switching the output setting to Analog4To20mA adds the gauge, and switching to
        /// any other state removes it. A change between two non-analog states does nothing.
        /// </summary>
        private void Switch2OutputSettingsParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
        {
            if (GaugeShouldBeVisible && !GaugeIsVisible)
            {
                AddGaugeVm();
            }
            else if (!GaugeShouldBeVisible && GaugeIsVisible)
            {
                RemoveGauge();
            }
        }

        /// <summary>
        /// Detaches the signal first so no further measurements reach the calculator, then removes
        /// the gauge from the component list on the UI thread.
        /// </summary>
        private void RemoveGauge()
        {
            if (_measurementSignal is not null)
            {
                _measurementSignal.Signaled -= MeasurementSignal_Signaled;
                _measurementSignal = null;
            }

            if (_gaugeVm is not null)
            {
                Execute.OnUIThread(() => DeviceGroupComponents.Remove(_gaugeVm));
                _gaugeVm = null;
            }
        }

        /// <summary>
        /// The gauge is handed the calculator's ScaledValueHandler; the calculator in turn receives
        /// each measurement through MeasurementSignal_Signaled, subscribed below.
        /// </summary>
        private void AddGaugeVm()
        {
            _gaugeVm = AddComponent(new DeviceGroupTextAndSimpleGaugeViewModel(MinAmpere, MaxAmpere,
                "Output current:", Common.Utils.Unit.Milliampere, _analogOutputCalculator.ScaledValueHandler));

            _measurementSignal = DeviceModel.GetSignal<MeasurementNumericSignal>();
            _measurementSignal.Signaled += MeasurementSignal_Signaled;

            if (DeviceModel.HasParameter<IReverseAnalogOutputParameter>())
            {
                _reverseAnalogOutputParameter = DeviceModel.GetParameter<IReverseAnalogOutputParameter>();
                _reverseAnalogOutputParameter.ValueChanged += ReverseAnalogOutputParameter_ValueChanged;
                // Applies the current reverse setting right away instead of waiting for a
                // ValueChanged event.
                UpdateReverseAnalogOutput();
            }
        }

        private void UpdateReverseAnalogOutput()
        {
            // The null-forgiving operator relies on this running only after AddGaugeVm has
            // assigned the parameter.
            _analogOutputCalculator.SetReverseAnalogOutput(_reverseAnalogOutputParameter!.IsEnabled());
        }

        private void ReverseAnalogOutputParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
        {
            UpdateReverseAnalogOutput();
        }

        private void MeasurementSignal_Signaled(object? sender, NumericSignaledEventArgs e)
        {
            // Uses the scaled value, the same one MeasurementValueViewModel shows as a percentage.
            _analogOutputCalculator.SetLastMeasurementValue(e.ScaledValue);
        }
    }
}
