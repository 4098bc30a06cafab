/*
 * Shows the latest distance signal value as text, together with a label naming which SSC1 quantity
 * it is. The constructor fetches the signal, the MDC source parameter and the display mode
 * parameter, and subscribes to the first two; Dispose removes both subscriptions. Source changes
 * relabel the value, and each signal rewrites MeasurementText using the unit in effect at that
 * moment.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OF10.Parameter;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Caliburn.Micro;
using System;

namespace Ralrarex.Plugins.Sensors.OF10.Groups.RightPane.MeasurementValue
{
    public class MeasurementValueViewModel : Screen, IDisposable
    {
        private readonly IDisplayModeParameter _displayModeParameter;
        private readonly IMdcSourceParameter _mdcDescriptorParameter;
        private readonly INumericSignal _measurementSignal;
        /// <summary>
        /// Used only for percentage display of intensity or quality. It is built with a 0.1 scaling
        /// handler and 1 as its second argument.
        /// </summary>
        private readonly UIntegerDecDisplayFormatHandler _displayFormatHandlerPercentage = new UIntegerDecDisplayFormatHandler(
            new Visuals.UserControls.DeviceTable.Common.Editors.ScalingHandler(0.1m, 0), 1);
        private readonly UIntegerDecDisplayFormatHandler _displayFormatHandlerStandard = new UIntegerDecDisplayFormatHandler(0);
        /// <summary>
        /// Shown until the first signal arrives.
        /// </summary>
        private string _measurementText = "---";
        private string _selectedDetectionModeTitle;

        public MeasurementValueViewModel(IDeviceModel deviceModel)
        {
            _measurementSignal = deviceModel.GetSignal<DistanceValueSignal>();
            _mdcDescriptorParameter = deviceModel.GetParameter<MdcSourceParameter>();
            _displayModeParameter = deviceModel.GetParameter<IDisplayModeParameter>() ;

            _measurementSignal.Signaled += MeasurementSignal_Signaled;
            _mdcDescriptorParameter.ValueChanged += MdcDescriptorParameter_ValueChanged;

            // Sets the label once at construction, because the change handler fires only on later
            // changes.
            UpdateSignalTitle();
        }

        public string MeasurementText
        {
            get { return _measurementText; }
            set { Set(ref _measurementText, value); }
        }

        public string SelectedDetectionModeTitle
        {
            get { return _selectedDetectionModeTitle; }
            set { Set(ref _selectedDetectionModeTitle, value); }
        }

        public void Dispose()
        {
            _measurementSignal.Signaled -= MeasurementSignal_Signaled;
            _mdcDescriptorParameter.ValueChanged -= MdcDescriptorParameter_ValueChanged;
        }
        private void MdcDescriptorParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateSignalTitle();
        }

        private void UpdateSignalTitle()
        {
            // The checks run in this order, so signal level wins if both report active. Anything
            // else, including neither being active, is labelled as a switch count.
            if (_mdcDescriptorParameter.IsSsc1SignalLevelActive())
            {
                SelectedDetectionModeTitle = "Intensity value:";
            }
            else if (_mdcDescriptorParameter.IsSsc1QualityActive())
            {
                SelectedDetectionModeTitle = "Quality value:";
            }
            else
            {
                SelectedDetectionModeTitle = "Switch count:";
            }
        }


        private void MeasurementSignal_Signaled(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignaledEventArgs e)
        {
            // The percentage formatter applies only when the unit is Percentage and the source is
            // signal level or quality; a switch count always uses the standard one. The value is
            // cast to ulong first, so any fractional part is dropped.
            var val = _displayModeParameter.Unit == Unit.Percentage && (_mdcDescriptorParameter.IsSsc1SignalLevelActive() || _mdcDescriptorParameter.IsSsc1QualityActive())
                ? _displayFormatHandlerPercentage.FormatForDisplay((ulong) e.ScaledValue)
                : _displayFormatHandlerStandard.FormatForDisplay((ulong) e.ScaledValue);
            // The unit description is appended to every value. A unit change shows only with the
            // next signal, because the display mode parameter is not subscribed to.
            val += _displayModeParameter.Unit.GetDescription();

            MeasurementText = val ?? "";
        }
    }
}
