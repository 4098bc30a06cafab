/*
 * Wraps one ChartAreaViewModel<TChart> and exposes its state and operations through the
 * IChartAreaViewModel surface, so subclasses can add chart-specific behaviour around a shared
 * implementation. The constructor builds the inner view model from the chart, title, storage and
 * services. From then on, almost every property and method forwards straight to it. Change
 * notifications flow back outward: the inner view model's PropertyChanged is re-raised on the
 * wrapper under the same name, so bindings against the wrapper stay current. Font sizes, graph
 * clearing and the reduced-sampling flag go to the chart view model itself instead, and Dispose
 * detaches the notification handler before disposing the inner instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Common.Utils;
using Ralrarex.Common.ViewModels.ItemBindableBase;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.ChartArea
{
    /// <summary>
    /// Subclasses supply the concrete chart type; apart from the inner view model, the wrapper
    /// keeps no chart state of its own.
    /// </summary>
    public abstract class ChartAreaViewModelWrapperBase<TChart> : ItemBindableBase, IChartAreaViewModel where TChart : class, IChartViewModel
    { 
        /// <summary>
        /// Created once in the constructor and owned by this wrapper: Dispose unsubscribes from it
        /// and disposes it. Subclasses may use it but should leave its disposal to Dispose.
        /// </summary>
        protected readonly ChartAreaViewModel<TChart> ChartAreaVm;
        
        protected ChartAreaViewModelWrapperBase(TChart chartVm, ChartTitle chartTitle, IChartDataStorage chartDataStorage, 
            IWindowManager windowManager, ILastUsedPathsService lastUsedPathsService)
        {
            ChartAreaVm = new ChartAreaViewModel<TChart>(chartVm, chartTitle, chartDataStorage, windowManager, lastUsedPathsService);
            // This subscription is what makes the forwarded properties observable; without it, a
            // change made on the inner view model would never reach bindings on the wrapper.
            ChartAreaVm.PropertyChanged += ChartAreaVm_PropertyChanged;

        }
        /// <summary>
        /// Read-only pass-throughs: each getter reads the inner view model on every access, so
        /// nothing is cached here and values reflect the inner state at call time.
        /// </summary>
        public TChart ChartVm => ChartAreaVm.ChartVm;
        public IChartTitleViewModel ChartTitleVm => ChartAreaVm.ChartTitleVm;

        public IAxisLabelViewModel AxisYLabelVm => ChartAreaVm.AxisYLabelVm;

        public IAxisLabelViewModel AxisXLabelVm => ChartAreaVm.AxisXLabelVm;

        public IChartToolbarViewModel ChartToolbarVm => ChartAreaVm.ChartToolbarVm;

        public YAxisSettingsViewModel YAxisSettingsVm => ChartAreaVm.YAxisSettingsVm;
        public ChartPropertySelectorViewModel StateGraphSelectorVm => ChartAreaVm.StateGraphSelectorVm;

        public ChartPropertySelectorViewModel ScaleTypeYAxisSelectorVm => ChartAreaVm.ScaleTypeYAxisSelectorVm;

        public ValueOverTimeGraphLegendViewModel ValueOverTimeGraphLegendVm => ChartAreaVm.ValueOverTimeGraphLegendVm;
        public AxisRanges AxisXRanges => ChartAreaVm.AxisXRanges;
        public AxisRanges AxisYRanges => ChartAreaVm.AxisYRanges;
        public NumberFormat NumberFormatAxisX => ChartAreaVm.NumberFormatAxisX;
        public NumberFormat NumberFormatAxisY => ChartAreaVm.NumberFormatAxisY;

        public ScaleType ScaleTypeAxisX => ChartAreaVm.ScaleTypeAxisX;
        public ScaleType ScaleTypeAxisY => ChartAreaVm.ScaleTypeAxisY;
        public IChartAxisConfig ConfigAxisX => ChartAreaVm.ConfigAxisX;
        public IChartAxisConfig ConfigAxisY => ChartAreaVm.ConfigAxisY;
        public List<IChartSlider> Sliders => ChartAreaVm.Sliders;

        public List<IChartRangeSlider> RangeSliders => ChartAreaVm.RangeSliders;
        public LeftChartMargin RequestedAxisYWidth => ChartAreaVm.RequestedAxisYWidth;
        public LeftChartMargin RequiredAxisYWidth => ChartAreaVm.RequiredAxisYWidth;
        /// <summary>
        /// Read-write pass-throughs: both get and set go to the inner view model, and the resulting
        /// change comes back to the wrapper's listeners through the forwarded PropertyChanged
        /// event.
        /// </summary>
        public bool AxisYIsReversed { get => ChartAreaVm.AxisYIsReversed; set => ChartAreaVm.AxisYIsReversed = value; }
        public bool AutoScaleXIsActive { get => ChartAreaVm.AutoScaleXIsActive; set => ChartAreaVm.AutoScaleXIsActive = value; }
        public bool AutoScaleYIsActive { get => ChartAreaVm.AutoScaleYIsActive; set => ChartAreaVm.AutoScaleYIsActive = value; }
        public bool GrowOnlyScaleYIsActive { get => ChartAreaVm.GrowOnlyScaleYIsActive; set => ChartAreaVm.GrowOnlyScaleYIsActive = value; }

        public object Tag { get => ChartAreaVm.Tag; set => ChartAreaVm.Tag = value; }
        public bool RectangleZoomIsActive { get => ChartAreaVm.RectangleZoomIsActive; set => ChartAreaVm.RectangleZoomIsActive = value; }
        public bool IsPaused { get => ChartAreaVm.IsPaused; set => ChartAreaVm.IsPaused = value; }
        public Unit AxisXUnit { get => ChartAreaVm.AxisXUnit; set => ChartAreaVm.AxisXUnit = value; }
        public Unit AxisYUnit { get => ChartAreaVm.AxisYUnit; set => ChartAreaVm.AxisYUnit = value; }
        public NumberFormat MainNumberFormatAxisX { get => ChartAreaVm.MainNumberFormatAxisX; set => ChartAreaVm.MainNumberFormatAxisX = value; }
        public NumberFormat MainNumberFormatAxisY { get => ChartAreaVm.MainNumberFormatAxisY; set => ChartAreaVm.MainNumberFormatAxisY = value; }

        /// <summary>
        /// Write-only: a manual tick configuration can be set through the wrapper but not read back
        /// from it.
        /// </summary>
        public IAxisTickConfig ManualAxisTickConfigAxisX { set => ChartAreaVm.ManualAxisTickConfigAxisX = value; }
        public IAxisTickConfig ManualAxisTickConfigAxisY { set => ChartAreaVm.ManualAxisTickConfigAxisY = value; }

        public Color BackgroundColor { get => ChartAreaVm.BackgroundColor; set => ChartAreaVm.BackgroundColor = value; }
        public ScaleTypeDescriptor SelectedScaleTypeAxisYDescriptor { get => ChartAreaVm.SelectedScaleTypeAxisYDescriptor; set => ChartAreaVm.SelectedScaleTypeAxisYDescriptor = value; }
        public string Title { get => ChartAreaVm.Title; set => ChartAreaVm.Title = value; }
        public bool IsToolbarVisible { get => ChartAreaVm.IsToolbarVisible; set => ChartAreaVm.IsToolbarVisible = value; }
        public bool HasToolbarPauseOption { get => ChartAreaVm.HasToolbarPauseOption; set => ChartAreaVm.HasToolbarPauseOption = value; }
        public bool HasToolbarRectangleZoomOption { get => ChartAreaVm.HasToolbarRectangleZoomOption; set => ChartAreaVm.HasToolbarRectangleZoomOption = value; }
        public bool HasToolbarAutoScaleOptionAxisX { get => ChartAreaVm.HasToolbarAutoScaleOptionAxisX; set => ChartAreaVm.HasToolbarAutoScaleOptionAxisX = value; }
        public bool HasToolbarAutoScaleOptionAxisY { get => ChartAreaVm.HasToolbarAutoScaleOptionAxisY; set => ChartAreaVm.HasToolbarAutoScaleOptionAxisY = value; }
        public bool HasToolbarGrowOnlyScaleOptionAxisY { get => ChartAreaVm.HasToolbarGrowOnlyScaleOptionAxisY; set => ChartAreaVm.HasToolbarGrowOnlyScaleOptionAxisY = value; }
        public bool HasToolbarSaveOption { get => ChartAreaVm.HasToolbarSaveOption; set => ChartAreaVm.HasToolbarSaveOption = value; }
        public bool HasToolbarResetDataOption { get => ChartAreaVm.HasToolbarResetDataOption; set => ChartAreaVm.HasToolbarResetDataOption = value; }
        public string AxisXLabel { get => ChartAreaVm.AxisXLabel; set => ChartAreaVm.AxisXLabel = value; }
        public string AxisYLabel { get => ChartAreaVm.AxisYLabel; set => ChartAreaVm.AxisYLabel = value; }
        public string InActiveDataSourceInfoText { get => ChartAreaVm.InActiveDataSourceInfoText; set => ChartAreaVm.InActiveDataSourceInfoText = value; }
        public bool IsDataSourceActive { get => ChartAreaVm.IsDataSourceActive; set => ChartAreaVm.IsDataSourceActive = value; }
        public int ChartHeight { get => ChartAreaVm.ChartHeight; set => ChartAreaVm.ChartHeight = value; }
        /// <summary>
        /// False when the chart view model does not implement IOverTimeChartViewModel; otherwise it
        /// reports that chart's own flag.
        /// </summary>
        public bool HasReducedSamplingRate => (ChartVm as IOverTimeChartViewModel)?.HasReducedSamplingRate ?? false;

        /// <summary>
        /// Unsubscribes before disposing the inner view model, so notifications raised during its
        /// disposal are not re-raised on this wrapper. The base class releases its own resources
        /// last.
        /// </summary>
        public override void Dispose()
        {
            ChartAreaVm.PropertyChanged -= ChartAreaVm_PropertyChanged;
            ChartAreaVm?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Argument order is Y bounds first, then X bounds. All four are doubles, so passing them
        /// in X-then-Y order would silently swap the axes.
        /// </summary>
        public void SetAxesRangesByCode(double yRangeMin, double yRangeMax, double xRangeMin, double xRangeMax)
        {
            ChartAreaVm.SetAxesRangesByCode(yRangeMin, yRangeMax, xRangeMin, xRangeMax);
        }

        public void ResetAxesRanges()
        {
            ChartAreaVm.ResetAxesRanges();
        }

        public void SetAxisXRangeByCode(double xRangeMin, double xRangeMax)
        {
            ChartAreaVm.SetAxisXRangeByCode(xRangeMin, xRangeMax);
        }

        public void SetAxisYRangeByCode(double xRangeMin, double xRangeMax)
        {
            ChartAreaVm.SetAxisYRangeByCode(xRangeMin, xRangeMax);
        }

        public void ResetAxisXRange()
        {
            ChartAreaVm.ResetAxisXRange();
        }

        public void ResetAxisYRange()
        {
            ChartAreaVm.ResetAxisYRange();
        }

        public void CustomizeTicksAutomaticallyOnAxisX()
        {
            ChartAreaVm.CustomizeTicksAutomaticallyOnAxisX();
        }

        public void CustomizeTicksAutomaticallyOnAxisY()
        {
            ChartAreaVm.CustomizeTicksAutomaticallyOnAxisY();
        }

        public void CustomizeTicksManuallyOnAxisX()
        {
            ChartAreaVm.CustomizeTicksManuallyOnAxisX();
        }

        public void CustomizeTicksManuallyOnAxisY()
        {
            ChartAreaVm.CustomizeTicksManuallyOnAxisY();
        }

        /// <summary>
        /// Returns the tick positions the inner view model computes; the array is handed back as
        /// is, without copying here.
        /// </summary>
        public double[] GetMajorTicksOfAxisX()
        {
            return ChartAreaVm.GetMajorTicksOfAxisX();
        }

        public double[] GetMajorTicksOfAxisY()
        {
            return ChartAreaVm.GetMajorTicksOfAxisY();
        }

        /// <summary>
        /// The scale factor is passed on unchanged together with the parameter.
        /// </summary>
        public void BindAxisXOffsetToParameter(ILongParameter parameter, float scaleFactor)
        {
            ChartAreaVm.BindAxisXOffsetToParameter(parameter, scaleFactor);
        }

        /// <summary>
        /// scaleFactor defaults to 1.0f, so callers that omit it forward both range parameters with
        /// a factor of one.
        /// </summary>
        public void BindAxisXRangeToParameters(IDeviceParameter minRangeParameter, IDeviceParameter maxRangeParameter,
            float scaleFactor = 1.0f)
        {
            ChartAreaVm.BindAxisXRangeToParameters(minRangeParameter, maxRangeParameter, scaleFactor);
        }
        
        /// <summary>
        /// Start and stop are forwarded separately, and the wrapper tracks no running state, so
        /// balancing the calls is left to the caller and the inner view model.
        /// </summary>
        public void StartRefreshTrigger()
        {
            ChartAreaVm.StartRefreshTrigger();
        }

        public void StopRefreshTrigger()
        {
            ChartAreaVm.StopRefreshTrigger();

        }

        /// <summary>
        /// Generic over the handled value type T. selfLimiting defaults to true, and the slider
        /// created by the inner view model is returned so the caller can keep a reference to it.
        /// </summary>
        public ChartRangeSlider<T> AddRangeSlider<T>(ChartRangeSliderConfig chartRangeSliderConfig, IValueHandler<T> lowerValueHandler, IValueHandler<T> upperValueHandler, bool selfLimiting = true)
        {
            return ChartAreaVm.AddRangeSlider(chartRangeSliderConfig, lowerValueHandler, upperValueHandler, selfLimiting);
        }

        public ChartSlider<T> AddSlider<T>(ChartSliderConfig chartSliderConfig, IValueHandler<T> valueHandler)
        {
            return ChartAreaVm.AddSlider(chartSliderConfig, valueHandler);
        }

        /// <summary>
        /// Sliders and range sliders are held in separate lists (Sliders and RangeSliders), so each
        /// kind has its own clear method.
        /// </summary>
        public void ClearSliders()
        {
            ChartAreaVm.ClearSliders();
        }

        public void ClearRangeSliders()
        {
            ChartAreaVm.ClearRangeSliders();
        }

        public void ResetView()
        {
            ChartAreaVm.ResetView();
        }

        /// <summary>
        /// The inner view model's sequence is returned without enumeration or copying here.
        /// </summary>
        public IEnumerable<IChartData> GetDataForStoring()
        {
            return ChartAreaVm.GetDataForStoring();
        }

        public void ReadSettings()
        {
            ChartAreaVm.ReadSettings();
        }

        /// <summary>
        /// Passes the other charts' width providers through, so the requested Y axis width can be
        /// derived together with theirs.
        /// </summary>
        public void UpdateRequestedAxisYWidth(IEnumerable<IHaveSyncableAxisYWidth> others)
        {
            ChartAreaVm.UpdateRequestedAxisYWidth(others);
        }

        /// <summary>
        /// Unlike most members, font sizes bypass the chart area view model and go straight to the
        /// chart view model.
        /// </summary>
        public void SetAxisXTickLabelsFontSize(double fontSize)
        {
            ChartVm.SetAxisXTickLabelsFontSize(fontSize);
        }

        public void SetAxisYTickLabelsFontSize(double fontSize)
        {
            ChartVm.SetAxisYTickLabelsFontSize(fontSize);
        }
        public void BindAxisXUnitToParameter(IUnitProvidingParameter parameter)
        {
            ChartAreaVm.BindAxisXUnitToParameter(parameter);
        }

        public void BindAxisYUnitToParameter(IUnitProvidingParameter parameter)
        {
            ChartAreaVm.BindAxisYUnitToParameter(parameter);
        }

        public void ResetData()
        {
            ChartAreaVm.ResetData();
        }

        /// <summary>
        /// Virtual so that subclasses can clear further graphs. The base version does nothing when
        /// the chart is not an IOverTimeChartViewModel.
        /// </summary>
        public virtual void ClearGraphs()
        {
            (ChartVm as IOverTimeChartViewModel)?.ClearGraphs();
        }
        
        /// <summary>
        /// Re-raises each inner change under the same property name. This works because the
        /// wrapper's properties share their names with the inner ones: an inner "Title" change, for
        /// example, notifies bindings on the wrapper's Title.
        /// </summary>
        private void ChartAreaVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(e.PropertyName);
        }
    }
}
