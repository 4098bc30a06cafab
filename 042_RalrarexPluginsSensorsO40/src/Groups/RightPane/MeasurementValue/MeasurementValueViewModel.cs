/*
 * Shows the device's quality value as text. The constructor reads the quality parameter, builds
 * the title from its Title and subscribes to value changes. It then formats the current value
 * once, and every later change formats it again. Dispose removes the subscription, so the
 * parameter stops calling back into this instance only after Dispose runs.
 */
using System;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

namespace Ralrarex.Plugins.Sensors.O40.Groups.RightPane.MeasurementValue
{
    public class MeasurementValueViewModel : Screen, IDisposable
    {
        private readonly UIntegerDecDisplayFormatHandler _displayFormatHandlerStandard = new UIntegerDecDisplayFormatHandler();
        private readonly IQualityValueLongParameter _qualityParam;
        /// <summary>
        /// The placeholder shows until the first format, and again whenever the formatted text is
        /// null or empty.
        /// </summary>
        private string _measurementText = "---";
        private string _measurementTitle;

        public MeasurementValueViewModel(IDeviceModel deviceModel)
        {
            _qualityParam = deviceModel.GetParameter<IQualityValueLongParameter>();
            MeasurementTitle = $"{_qualityParam.Title}:";

            _qualityParam.SubscribeValueChanged(QualityParam_ValueChanged);
            UpdateText();
        }

        public string MeasurementTitle
        {
            get => _measurementTitle;
            // Caliburn's Set stores the value and raises a property change notification only when
            // the value differs.
            set => Set(ref _measurementTitle, value);
        }

        public string MeasurementText
        {
            get => _measurementText;
            set => Set(ref _measurementText, value);
        }

        public void Dispose()
        {
            _qualityParam.UnsubscribeValueChanged(QualityParam_ValueChanged);
        }

        private void QualityParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateText();
        }

        private void UpdateText()
        {
            // The parameter value is cast to ulong before formatting. A non-empty result gets a
            // space and the description of Unit.None appended.
            var measurementText = _displayFormatHandlerStandard.FormatForDisplay((ulong)_qualityParam.Value);
            MeasurementText = !measurementText.IsNullOrEmpty() ? measurementText + " " + EnumUtils.GetDescription(Unit.None) : "---";
        }
    }
}
