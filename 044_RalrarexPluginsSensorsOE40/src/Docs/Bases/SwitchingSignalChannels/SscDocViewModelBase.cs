/*
 * Base view model for a document that shows a binary switching line chart next to a measurement
 * value chart, with a subtitle that follows the detection mode. On initialization the subclass
 * builds the binary chart, then the value chart is built, the titles are set, and a ValueChanged
 * handler on the detection mode parameter keeps them current until disposal removes it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OE40.Docs.Bases.SwitchingSignalChannels
{
    public abstract class SscDocViewModelBase
        : MeasurementChartDocViewModelBase, Common.Interfaces.IHaveSubTitle
    {
        /// <summary>
        /// Assigned by the subclass in InitializeSscBinaryChart; if left null, the two charts' time
        /// controls are not linked.
        /// </summary>
        protected IBinaryLineOverTimeChartAreaViewModel? _sscBinaryLineChartAreaVm;
        private string? _subTitle;

        protected SscDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator) { }

        public string? SubTitle
        {
            get => _subTitle;
            protected set => Set(ref _subTitle, value);
        }

        protected abstract void InitializeSscBinaryChart();

        #region IDeviceDocument

        protected override void InitializeDeviceDocComponents()
        {
            InitializeSscBinaryChart();
            InitializeMeasurementValueChart();

            // Done before subscribing, so the titles are correct even if the detection mode never
            // changes.
            UpdateSubTitleAndChartTitle();

            ((IDeviceParameter)DeviceModel!.GetParameter<IDetectionModeParameter>()).ValueChanged += DetectionModeParameter_ValueChanged;

            if (_measurementValueChart != null && _sscBinaryLineChartAreaVm != null)
                ChartUtils.BindFunctionOfTimeControlsReciprocal(
                    (_measurementValueChart as IHaveTimeControls)!, (_sscBinaryLineChartAreaVm as IHaveTimeControls)!);
        }

        protected override void DisposeDeviceDocComponents()
        {
            // Disposal may run without a device model, unlike initialization, which assumes one.
            if (DeviceModel != null)
                ((IDeviceParameter)DeviceModel.GetParameter<IDetectionModeParameter>()).ValueChanged -= DetectionModeParameter_ValueChanged;

            base.DisposeDeviceDocComponents();
        }

        #endregion

        protected void UpdateSubTitleAndChartTitle()
        {
            // Assumes the base's detection mode field is set and derives from
            // LongParameterDecoratorBase; otherwise this throws.
            SubTitle = ((LongParameterDecoratorBase)_detectionModeParameter!).ActualStateTitle;
            UpdateChartTitle();
        }

        /// <summary>
        /// The event arguments are ignored; the titles are reread from the parameter's current
        /// state.
        /// </summary>
        protected void DetectionModeParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
        {
            UpdateSubTitleAndChartTitle();
        }
    }
}
