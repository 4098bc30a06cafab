/*
 * Provides the input/output chart document, whose sliders depend on two device parameters: the
 * calculated output mode and the range hysteresis visibility. OnActivateAsync subscribes to both
 * and OnDeactivateAsync unsubscribes, so value changes only rebuild sliders while the document is
 * active. Every rebuild goes through UpdateSlider. It shows a range min/max slider in trigger mode
 * and an analog zoom slider otherwise. The binary chart hooks are left empty, so this document
 * draws no binary chart.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Signals;

#pragma warning disable CS1591

namespace Ralrarex.Plugins.Sensors.CleverLevel.Base;

public class InputOutputDocViewModelBase : ChartDocViewModelBase
{
    public InputOutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, Visuals.HelpTip.Service.IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator) { }

    public override int SortingIndex => 1;
    public override string DisplayName => Visuals.SensorPlugin.Docs.DocTitles.InputOutput;

    /// <summary>
    /// The list always starts with range min, max and hysteresis. Trigger level and trigger
    /// hysteresis are appended only when the device model reports having them, so the list holds
    /// three to five entries depending on the model.
    /// </summary>
    protected override void SetLineSignalDependentParameters()
    {
        _lineSignalDependentParameters = new List<INumericParameter>(new INumericParameter[]
        {
            DeviceModel.GetParameter<RangeMinScaledParameter>(), DeviceModel.GetParameter<RangeMaxScaledParameter>(), DeviceModel.GetParameter<RangeHysteresisScaledParameter>(),
        });

        if (DeviceModel.HasParameter<TriggerLevelScaledParameter>()) { _lineSignalDependentParameters.Add(DeviceModel.GetParameter<TriggerLevelScaledParameter>()); }
        if (DeviceModel.HasParameter<TriggerHysteresisScaledParameter>()) { _lineSignalDependentParameters.Add(DeviceModel.GetParameter<TriggerHysteresisScaledParameter>()); }
    }

    /// <summary>
    /// Both binary-chart hooks have empty bodies, so no binary chart is created and no values are
    /// added to one.
    /// </summary>
    protected override void AddValueToBinaryChart() { }

    protected override void InitializeBinaryChart() { }


    /// <summary>
    /// Each activation adds one handler per parameter, and OnDeactivateAsync removes the same two
    /// handlers. Changing one side without the other would leave stale or duplicate handlers.
    /// </summary>
    protected override Task OnActivateAsync(CancellationToken cancellationToken)
    {
        DeviceModel.GetParameter<CalculatedOutputModeParameter>().SubscribeValueChanged(OnCalculatedOutputModeParameterChanged);
        DeviceModel.GetParameter<VirtualRangeHysteresisVisibilityParameter>().SubscribeValueChanged(OnRangeHysteresisVisibilityParameterChanged);

        return base.OnActivateAsync(cancellationToken);
    }

    protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
        DeviceModel.GetParameter<CalculatedOutputModeParameter>().UnsubscribeValueChanged(OnCalculatedOutputModeParameterChanged);
        DeviceModel.GetParameter<VirtualRangeHysteresisVisibilityParameter>().UnsubscribeValueChanged(OnRangeHysteresisVisibilityParameterChanged);

        return base.OnDeactivateAsync(close, cancellationToken);
    }

    /// <summary>
    /// The base class's slider hook uses UpdateSlider, the same method both change handlers call,
    /// so the initial sliders and later rebuilds follow one set of rules.
    /// </summary>
    protected override void AddChartSlidersToCharts()
    {
        UpdateSlider();
    }

    private void OnRangeHysteresisVisibilityParameterChanged(object? sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object?> e)
    {
        UpdateSlider();
    }

    private void OnCalculatedOutputModeParameterChanged(object? sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object?> e)
    {
        UpdateSlider();
    }

    private void UpdateSlider()
    {
        // UpdateSlider runs again on every mode or visibility change, so existing sliders are
        // removed first. Otherwise sliders from the previous mode would stay next to the new ones.
        RemoveAllSlider();

        var calculateOutputModeParameter = DeviceModel.GetParameter<CalculatedOutputModeParameter>();

        // hystParam stays null unless the range hysteresis visibility parameter is in its Visible
        // state. In that case AddRangeSlider receives no hysteresis parameter.
        var hystParam = default(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float.IFloatParameter);

        var rangeHystVisibilityParam = DeviceModel.GetParameter<VirtualRangeHysteresisVisibilityParameter>();

        if (rangeHystVisibilityParam.IsStateActive(VirtualRangeHysteresisVisibilityParameter.States.Visible))
        {
            hystParam = DeviceModel.GetParameter<RangeHysteresisScaledParameter>();
        }

        if (calculateOutputModeParameter.IsStateActive(CalculatedOutputModeParameter.States.TriggerMode))
        {
            var param1 = DeviceModel.GetParameter<RangeMinScaledParameter>();
            var param2 = DeviceModel.GetParameter<RangeMaxScaledParameter>();

            // Only the 3001 device model gets the extra horizontal trigger-level slider. Its
            // hysteresis uses the same Visible check as hystParam, so range and trigger hysteresis
            // are included or left out together.
            if (DeviceModel is CleverLevelFlexDeviceModel3001)
            {
                var triggerLevelParam = DeviceModel.GetParameter<TriggerLevelScaledParameter>();
                var triggerLevelHystParam = default(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float.IFloatParameter);

                if (rangeHystVisibilityParam.IsStateActive(VirtualRangeHysteresisVisibilityParameter.States.Visible))
                {
                    triggerLevelHystParam = DeviceModel.GetParameter<TriggerHysteresisScaledParameter>();
                }

                AddHorizontalChartSlider(triggerLevelParam, triggerLevelHystParam);
            }

            // The visibility condition is null here, so this range slider carries no visibility
            // condition.
            AddRangeSlider(param1, param2, null, hystParam);

        }
        else
        {
            // Outside trigger mode, the slider range comes from the analog zoom from/to
            // parameters, and no hysteresis or visibility condition is passed.
            var param1 = DeviceModel.GetParameter<AnalogZoomFromScaledParameter>();
            var param2 = DeviceModel.GetParameter<AnalogZoomToScaledParameter>();

            AddRangeSlider(param1, param2);
        }
    }
}
