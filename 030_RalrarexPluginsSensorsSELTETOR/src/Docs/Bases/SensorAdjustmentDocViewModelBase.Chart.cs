/*
 * Builds the customer sensor adjustment chart with its three sliders, and keeps the chart's Y
 * label, its Y unit and the combined sensitivity-plus-offset slider in step with device
 * parameters. The combined slider has no parameter of its own. A value handler reads it as the sum
 * of nominal sensitivity and transducer offset, and writing to it changes only the sensitivity.
 * The parameter fields it uses are filled by InitializeEssentialParameters, and the ValueChanged
 * handlers here are attached in ActivateContent.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;

public abstract partial class SensorAdjustmentDocViewModelBase
{
    private void InitializeSensorAdjustmentChart()
    {
        // The X axis spans -3.8 to 3.8 volts and the Y axis spans -10000 to 10000 percent; the
        // empty Y label and the percentage unit are overwritten by the two update calls at the
        // end.
        var stationaryAxisConfigX = new ChartAxisConfig("Input signal", Unit.Volt, -3.8, 3.8);
        var stationaryAxisConfigY = new ChartAxisConfig(string.Empty, Unit.Percentage, min: -10000, max: 10000);

        var stationaryChartTitleConfig = new ChartTitle("Customer Sensor Adjustment");

        // This must run before SetChartSliderToSensorAdjustmentChart and
        // AddValueOverTimeGraphsToCharts, because both dereference _sensorAdjustmentChart.
        _sensorAdjustmentChart = AddDeviceDocComponent(ChartAreaFactory.CreateStationaryChartAreaViewModel(stationaryChartTitleConfig, stationaryAxisConfigX, stationaryAxisConfigY, CreateChartSettingSelector(ChartKeys.SensorAdjustment)));

        UpdateLabelOnSensorAdjustmentChart();
        UpdateUnitOnSensorAdjustmentChart();
    }

    private void SetChartSliderToSensorAdjustmentChart()
    {
        var nominalProcessValueParameter = DeviceModel.GetParameter<ICsNominalProcessValueParameter>();
        var transducerOffsetParameter = DeviceModel.GetParameter<ICsTransducerOffsetParameter>();

        // All three sliders stay inside the chart range and become read-only when IsMonitoringDoc
        // is true.
        _sensorAdjustmentChart.AddSlider(new()
        {
            Orientation = SliderOrientation.Horizontal,
            KeepSliderInChartRange = true,
            Parameter = nominalProcessValueParameter,
            Title = "Nom. process value",
            IsReadOnly = IsMonitoringDoc
        });

        // This slider is not bound to a parameter, because its position is the sum of two
        // parameters; the handler is built from the write and read delegates below.
        _sensitivityAndOffsetValueHandler = new(SensitivityAndOffsetSliderSetValueFunc, SensitivityAndOffsetSliderUpdateFromDeviceFunc);
        _sensorAdjustmentChart.AddSlider(new ChartSliderConfig
        {
            Orientation = SliderOrientation.Vertical,
            KeepSliderInChartRange = true,
            Title = "Sensitivity + Offset",
            IsReadOnly = IsMonitoringDoc
        }, _sensitivityAndOffsetValueHandler);

        _sensorAdjustmentChart.AddSlider(new()
        {
            Orientation = SliderOrientation.Vertical,
            Color = SignalColors.SliderSecondaryColor,
            KeepSliderInChartRange = true,
            Parameter = transducerOffsetParameter,
            Title = "Offset",
            IsReadOnly = IsMonitoringDoc
        });
    }

    private float SensitivityAndOffsetSliderSetValueFunc(float sensitivityAndOffsetValue)
    {
        // Dragging the combined slider moves only the sensitivity and keeps the offset. Example:
        // with the slider at 5.0 and an offset of 1.2, the sensitivity becomes 3.8. The write is
        // skipped when the current sensitivity already matches to within a thousandth.
        var adjustNominalSensitivity = sensitivityAndOffsetValue - _transducerOffsetParameter.Value;
        if (!_nominalSensitivityParameter.Value.EqualsToOneThousandth(adjustNominalSensitivity))
        {
            _nominalSensitivityParameter.Value = adjustNominalSensitivity;
        }

        // The requested value is returned as it came in, not as a recomputed sum.
        return sensitivityAndOffsetValue;
    }

    private float SensitivityAndOffsetSliderUpdateFromDeviceFunc()
    {
        // Each parameter is refreshed from the device only if it is unread or in error, so the sum
        // is not built from a failed or missing read.
        _nominalSensitivityParameter.UpdateIfErrorOrUnread();
        _transducerOffsetParameter.UpdateIfErrorOrUnread();

        var result = _nominalSensitivityParameter.Value + _transducerOffsetParameter.Value;

        return result;
    }

    private void UpdateUnitOnSensorAdjustmentChart()
    {
        // With no process value unit parameter, the axis falls back to Unit.None instead of
        // throwing.
        _sensorAdjustmentChart.AxisYUnit = _processValueUnitParameter?.ActualUnit ?? Unit.None;
    }

    private void UpdateLabelOnSensorAdjustmentChart()
    {
        // The Y label is the measurement value signal's title, and it is re-read whenever
        // MdcSourceParameter changes.
        _sensorAdjustmentChart.AxisYLabel = DeviceModel.GetSignal<IMeasurementValueSignal>().Title;
    }

    private void UpdateSensitivityAndOffsetSlider()
    {
        // The sum is recomputed from both parameters whichever one changed, so the slider follows
        // edits to either; for example, a sensitivity of 3.8 and an offset of 1.2 put it at 5.0.
        var sensitivityOffsetSum = _nominalSensitivityParameter.Value + _transducerOffsetParameter.Value;

        _sensitivityAndOffsetValueHandler.SetValue(sensitivityOffsetSum);
    }

    private void TransducerOffsetParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
        UpdateSensitivityAndOffsetSlider();
    }

    private void NominalSensitivityParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
        UpdateSensitivityAndOffsetSlider();
    }

    private void ProcessValueUnitParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
        UpdateUnitOnSensorAdjustmentChart();
    }

    private void MdcSourceParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
        UpdateLabelOnSensorAdjustmentChart();
    }
}
