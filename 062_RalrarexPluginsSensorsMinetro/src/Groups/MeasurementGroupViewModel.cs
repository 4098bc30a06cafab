/*
 * Shows live measurement values in a group on the alternative pane. MeasurementGroupViewModel adds
 * one NumericValueViewModel for the distance signal and one for each of two relative-signal
 * parameters, but only for those the device model has. NumericValueViewModel wraps either a
 * numeric signal or a long parameter, chosen by its constructor. It subscribes to that source's
 * change event, rewrites MeasurementText on every update and unsubscribes again in Dispose.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Minetro.Docs;
using Ralrarex.Visuals.Controls.Buttons;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

namespace Ralrarex.Plugins.Sensors.Minetro.Groups
{
    public sealed class MeasurementGroupViewModel : DeviceGroupBaseViewModel<MinetroDeviceModelBase>
    {
        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager) :
            base(deviceModelManager)
        {
        }

        public override string DisplayName
        {
            get
            {
                return GroupTitles.Measurement;
            }
        }

        public override int SortingIndex => 0;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is ParametrizationDocViewModel || doc is MonitoringDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Distance is the only entry with a fixed title and unit. The parameter-based entries
            // take both from their parameter.
            const string distanceTitle = "Distance";
            const Unit unit = Unit.Millimeter;

            if (DeviceModel.HasSignal<DistanceSignal>())
            {
                DistanceSignal signal = DeviceModel.GetSignal<DistanceSignal>();

                AddComponent(new NumericValueViewModel(signal, distanceTitle, unit));
            }

            // Each entry is added only if the device model reports it, so a device may show from
            // zero to three values.
            if (DeviceModel.HasParameter<RelativeSignalParameter>())
            {
                RelativeSignalParameter signal = DeviceModel.GetParameter<RelativeSignalParameter>();

                AddComponent(new NumericValueViewModel(signal));
            }

            if (DeviceModel.HasParameter<RelativeSignalStrengthParameter>())
            {
                RelativeSignalStrengthParameter signal = DeviceModel.GetParameter<RelativeSignalStrengthParameter>();

                AddComponent(new NumericValueViewModel(signal));
            }
        }
    }

    /// <summary>
    /// Exactly one of _longParameter and _measurementSignal is set, depending on which constructor
    /// ran. The other stays null, which Dispose checks for.
    /// </summary>
    public class NumericValueViewModel : Screen, IDisposable, IHaveHelpTip, IHaveHelpTipService
    {
        private readonly ILongParameter _longParameter;
        private readonly INumericSignal _measurementSignal;
        private string _measurementText;
        /// <summary>
        /// Shown until the first update and whenever an update carries NaN. Like the value strings,
        /// it ends in a space.
        /// </summary>
        private readonly string _measurementDefaultText = "--- ";

        public NumericValueViewModel(INumericSignal numericSignal, string title, Unit unit)
        {
            _measurementSignal = numericSignal;
            _measurementSignal.Signaled += MeasurementSignal_Signaled;
            MeasurementText = _measurementDefaultText;

            // The colon is appended here, so callers pass the bare title, for example "Distance"
            // becomes "Distance:".
            Title = title + ":";
            Unit = unit;
        }

        public NumericValueViewModel(ILongParameter longParameter)
        {
            _longParameter = longParameter;
            MeasurementText = _measurementDefaultText;

            Title = longParameter.Title + ":";
            Unit = longParameter.Unit;

            _longParameter.ValueChanged += LongParameter_ValueChanged;
        }

        public IHelpTipService HelpTipService { get; set; }
        public string HelpId { get; set; }
        public bool HelpIsValid { get; set; }
        public bool IsReadOnly { get; set; }

        public string MeasurementText
        {
            get
            {
                return _measurementText;
            }
            set
            {
                // Set stores the value and raises PropertyChanged so bound views refresh.
                Set(ref _measurementText, value);
            }
        }

        public string Title { get; }
        public Unit Unit { get; }

        /// <summary>
        /// Detaches from whichever source this instance wraps, so the device object no longer holds
        /// a reference to this view model through its event.
        /// </summary>
        public void Dispose()
        {
            if (_measurementSignal != null)
            {
                _measurementSignal.Signaled -= MeasurementSignal_Signaled;
            }

            if (_longParameter != null)
            {
                _longParameter.ValueChanged -= LongParameter_ValueChanged;
            }
        }

        public void HelpTipButtonPressed(object args)
        {
            // Arguments that are not a HelpTipIconButton are ignored, and nothing is shown when no
            // HelpTipService has been assigned.
            if (!(args is HelpTipIconButton button)) 
                return;
            HelpTipService?.Show(button.HelptipId,button);
        }

        private void LongParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // The parameter value is inserted unformatted, for example 12 becomes "12 ", while NaN
            // falls back to the placeholder.
            MeasurementText = double.IsNaN(_longParameter.Value) ? _measurementDefaultText : $"{_longParameter.Value} ";
        }

        private void MeasurementSignal_Signaled(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignaledEventArgs e)
        {
            // Signal values go through ToNumberString(1) on ScaledValue rather than plain
            // interpolation, so they are formatted differently from parameter values.
            MeasurementText = double.IsNaN(e.ScaledValue) ? _measurementDefaultText : $"{e.ScaledValue.ToNumberString(1)} ";
        }

    }
}
