/*
 * Base view model for switching-signal-channel documents: a binary line chart for the channel
 * state plus a measurement-value chart with set-point sliders. Subclasses build the binary chart,
 * and this base picks the measurement chart key by channel. AddSliders needs the measurement chart
 * to exist, so it can only take effect after that chart has been created. The sliders edit the
 * set-point parameters, but are read-only in monitoring documents.
 */
using System.Collections.Generic;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Bases.SwitchingSignalChannels
{
    public abstract class SscDocViewModelBase : ChartDocViewModelBase, IHaveSubTitle
    {
        protected IBinaryLineOverTimeChartAreaViewModel? _sscBinaryLineChartAreaVm;
        private string? _subTitle;

        public string? SubTitle
        {
            get => _subTitle;
            // Assigned through Set, so the backing field and any change notification stay
            // consistent.
            protected set => this.Set(ref _subTitle, value);
        }

        protected SscDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
             : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
        }

        protected override void InitializeDeviceDocComponents()
        {
            InitializeSscBinaryChart();
            // A subclass of Ssc1DocViewModelBase gets the SSC 1 measurement key; every other
            // subclass gets the SSC 2 key.
            InitializeMeasurementValueChart(this is Ssc1DocViewModelBase ? ChartKeys.Ssc1Measurement : ChartKeys.Ssc2Measurement);
        }

        protected void AddSliders(ILongParameter stateParam, ILongParameter polarityParam, INumericParameter setPoint1Param, INumericParameter setPoint2Parameter)
        {
            // If the measurement chart has not been created, no sliders are added and the call
            // does nothing.
            if (base._measurementValueChart == null)
            {
                return;
            }

            // Range slider for the window modes: set point 2 drives the lower handle and set point
            // 1 drives the upper handle.
            var sliderCfg2 = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                IsBackgroundInsideFilled = true,
                ParameterLowerSlider = setPoint2Parameter,
                ParameterUpperSlider = setPoint1Param,
                VisibilityCondition = new StateVisibilityCondition(stateParam, new List<System.Enum>()
                {
                    SscSwitchModeParameterBase.States.PreassureWindow,
                    SscSwitchModeParameterBase.States.AverageTemperatureWindow
                }),
                IsReadOnly = this.IsMonitoringDoc
            };

            // Single slider on set point 1, shown only in pressure-hysteresis mode.
            var sliderCfg1 = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point",
                Parameter = setPoint1Param,
                VisibilityCondition = new StateVisibilityCondition(stateParam, SscSwitchModeParameterBase.States.PreassureHysteresis),
                IsReadOnly = this.IsMonitoringDoc
            };

            var sliderSinglecfg1 = _measurementValueChart.AddSlider(sliderCfg1);
            var sliderSingleRangecfg2 = _measurementValueChart.AddRangeSlider(sliderCfg2);
            // Polarity chooses which band is shown: Standard versus Inverse switches the inner
            // band against the outer band for the range slider, and the lower band against the
            // upper band for the single slider.
            sliderSingleRangecfg2.BindInnerOuterBandVisibilityToParameter(polarityParam, PolarityParameterBase.States.Standard, PolarityParameterBase.States.Inverse);
            sliderSinglecfg1.BindLowerUpperBandVisibilityToParameter(polarityParam, PolarityParameterBase.States.Standard, PolarityParameterBase.States.Inverse);
        }

        protected abstract void InitializeSscBinaryChart();
    }
}
