/*
 * Wraps a chart view model of type TChart into a full chart area: it builds the title, axis label,
 * Y-axis settings, toolbar and selector view models around the chart, and forwards most properties
 * and methods straight to ChartVm. The constructor must assign ChartVm first, because the axis
 * configs, number formats and the Y-axis settings all read through it. It then fills the Y scale
 * type selector and wires the chart, toolbar, labels and settings together with the
 * ItemBindableBase binding calls. The chart's PropertyChanged events are re-raised under the same
 * name, so anything bound to the forwarding properties follows the chart. Unit parameters attached
 * through BindAxisXUnitToParameter and BindAxisYUnitToParameter push new units through the
 * AxisXUnit and AxisYUnit setters. The toolbar's save press leads to SaveDataInCsv, which shows a
 * file dialog and hands the chart's data to the chart data storage.
 */
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using Nito.AsyncEx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Common.Utils;
using Ralrarex.Common.ViewModels.ItemBindableBase;

namespace Ralrarex.Visuals.ChartArea
{
    public class ChartAreaViewModel<TChart> : ItemBindableBase, IChartAreaViewModel, IHaveStartAndStoppableRefreshTrigger,
        IHaveChartToolbarFunctions, IDeviceDocComponent, ICanResetData, IHaveSelectedScaleTypeAxisYDescriptor,
        IHaveChartViewModel<TChart>
        where TChart : class, IChartViewModel
    {
        #region private fields

        /// <summary>
        /// Key for reading and storing the last chosen export path through _lastUsedPathsService,
        /// so the CSV dialog opens where the previous export went.
        /// </summary>
        private const string LastUsedChartDataExportPathKey = "General.ChartDataExport";
        private readonly IChartDataStorage _chartDataStorage;
        private readonly ILastUsedPathsService _lastUsedPathsService;
        private readonly Caliburn.Micro.IWindowManager _windowManager;
        /// <summary>
        /// Kept so the UnitChanged handler can be detached from the old parameter on rebinding and
        /// in Dispose.
        /// </summary>
        private IUnitProvidingParameter _boundAxisXUnitParameter;
        private IUnitProvidingParameter _boundAxisYUnitParameter;
        private int _chartHeight = 300;
        /// <summary>
        /// Default text exposed through InActiveDataSourceInfoText; this class only stores it and
        /// raises change notification.
        /// </summary>
        private string _inActiveDataSourceInfoText = "MDC source is set to another target";
        private bool _isDataSourceActive = true;

        #endregion

        #region constructor

        /// <summary>
        /// chartTitle, chartDataStorage and windowManager are checked and throw
        /// ArgumentNullException when null; lastUsedPathsService is stored as given and is first
        /// used when the export dialog opens.
        /// </summary>
        public ChartAreaViewModel(TChart chartVm, ChartTitle chartTitle, IChartDataStorage chartDataStorage,
            Caliburn.Micro.IWindowManager windowManager, ILastUsedPathsService lastUsedPathsService)
        {
            if (chartTitle == null)
                throw new ArgumentNullException(nameof(chartTitle));

            _chartDataStorage = chartDataStorage ?? throw new ArgumentNullException(nameof(chartDataStorage));
            _windowManager = windowManager ?? throw new ArgumentNullException(nameof(windowManager));
            _lastUsedPathsService = lastUsedPathsService;

            // Must be assigned before the label and settings view models are built, because
            // ConfigAxisX, ConfigAxisY and NumberFormatAxisY all read through ChartVm.
            ChartVm = chartVm;
            // Lets ChartVm_PropertyChanged re-raise chart changes on this object; the handler is
            // removed again in Dispose before the chart is disposed.
            ChartVm.PropertyChanged += ChartVm_PropertyChanged;

            ChartTitleVm = new ChartTitleViewModel(chartTitle.Title, chartTitle.HelpTipService, chartTitle.HelpId);
            AxisXLabelVm = new AxisLabelViewModel(ConfigAxisX.Label, ConfigAxisX.Unit);
            AxisYLabelVm = new AxisLabelViewModel(ConfigAxisY.Label, ConfigAxisY.Unit);
            // The Y settings receive the code and user ranges, a getter that reads
            // NumberFormatAxisY at call time so later format changes are seen, and a step function
            // of ten times the smallest displayable change at value x. Example: if the current
            // format can show changes of 0.01 at x, the step is 0.1.
            YAxisSettingsVm = new YAxisSettingsViewModel(ConfigAxisY.MinRangeByCode, ConfigAxisY.MaxRangeByCode,
                ConfigAxisY.MinRangeByUser, ConfigAxisY.MaxRangeByUser,
                () => NumberFormatAxisY,
                x => NumberFormatAxisY.GetSmallestDisplayableValueChange(x) * 10d);

            // The selector is filled before the bindings are set up, so the SelectedItem binding
            // in BindChartVmToToolBarVm starts from a populated list that already has its default
            // selection.
            ConfigureScaleTypeYAxisSelector();
            BindChartVmToToolBarVm();
        }

        #endregion

        #region public properties

        public TChart ChartVm { get; }
        public IChartTitleViewModel ChartTitleVm { get; }
        public IChartToolbarViewModel ChartToolbarVm { get; } = new ChartToolbarViewModel();
        public IAxisLabelViewModel AxisYLabelVm { get; }
        public IAxisLabelViewModel AxisXLabelVm { get; }
        public ChartPropertySelectorViewModel StateGraphSelectorVm { get; } = new ChartPropertySelectorViewModel();
        public ChartPropertySelectorViewModel ScaleTypeYAxisSelectorVm { get; } = new ChartPropertySelectorViewModel();
        public ValueOverTimeGraphLegendViewModel ValueOverTimeGraphLegendVm { get; } = new ValueOverTimeGraphLegendViewModel();
        public YAxisSettingsViewModel YAxisSettingsVm { get; }

        /// <summary>
        /// Read-only pass-throughs are evaluated on every read, so they always show the chart's
        /// current values without caching.
        /// </summary>
        public AxisRanges AxisXRanges => ChartVm.AxisXRanges;

        public AxisRanges AxisYRanges => ChartVm.AxisYRanges;

        public NumberFormat NumberFormatAxisX => ChartVm.NumberFormatAxisX;

        public NumberFormat NumberFormatAxisY => ChartVm.NumberFormatAxisY;

        public ScaleType ScaleTypeAxisX => ChartVm.ScaleTypeAxisX;

        public ScaleType ScaleTypeAxisY => ChartVm.ScaleTypeAxisY;

        public IChartAxisConfig ConfigAxisX => ChartVm.ConfigAxisX;

        public IChartAxisConfig ConfigAxisY => ChartVm.ConfigAxisY;

        public List<IChartSlider> Sliders => ChartVm.Sliders;

        public List<IChartRangeSlider> RangeSliders => ChartVm.RangeSliders;

        public LeftChartMargin RequestedAxisYWidth => ChartVm.RequestedAxisYWidth;

        public LeftChartMargin RequiredAxisYWidth => ChartVm.RequiredAxisYWidth;

        /// <summary>
        /// Only charts that implement IHaveSelectedScaleTypeAxisYDescriptor hold a selection. For
        /// other charts the getter returns null and the setter does nothing.
        /// </summary>
        public ScaleTypeDescriptor SelectedScaleTypeAxisYDescriptor
        {
            get => (ChartVm as IHaveSelectedScaleTypeAxisYDescriptor)?.SelectedScaleTypeAxisYDescriptor;
            set
            {
                if (ChartVm is IHaveSelectedScaleTypeAxisYDescriptor vm)
                    vm.SelectedScaleTypeAxisYDescriptor = value;
            }
        }

        public string InActiveDataSourceInfoText
        {
            get => _inActiveDataSourceInfoText;
            set => Set(ref _inActiveDataSourceInfoText, value);
        }

        public bool IsDataSourceActive
        {
            get => _isDataSourceActive;
            set => Set(ref _isDataSourceActive, value);
        }

        public int ChartHeight
        {
            get => _chartHeight;
            set => Set(ref _chartHeight, value);
        }

        /// <summary>
        /// Stored in the title view model; CreateFileName also uses it to name exported CSV files.
        /// </summary>
        public string Title
        {
            get => ChartTitleVm.Title;
            set => ChartTitleVm.Title = value;
        }

        /// <summary>
        /// The toolbar flags in this region are stored on ChartToolbarVm and decide which options
        /// the toolbar offers; this class keeps no copy.
        /// </summary>
        public bool IsToolbarVisible
        {
            get => ChartToolbarVm.IsVisible;
            set => ChartToolbarVm.IsVisible = value;
        }

        public bool HasToolbarPauseOption
        {
            get => ChartToolbarVm.HasPauseOption;
            set => ChartToolbarVm.HasPauseOption = value;
        }

        public bool HasToolbarRectangleZoomOption
        {
            get => ChartToolbarVm.HasRectangleZoomOption;
            set => ChartToolbarVm.HasRectangleZoomOption = value;
        }

        public bool HasToolbarAutoScaleOptionAxisX
        {
            get => ChartToolbarVm.HasAutoScaleOptionAxisX;
            set => ChartToolbarVm.HasAutoScaleOptionAxisX = value;
        }

        public bool HasToolbarAutoScaleOptionAxisY
        {
            get => ChartToolbarVm.HasAutoScaleOptionAxisY;
            set => ChartToolbarVm.HasAutoScaleOptionAxisY = value;
        }

        public bool HasToolbarGrowOnlyScaleOptionAxisY
        {
            get => ChartToolbarVm.HasGrowOnlyScaleOptionAxisY;
            set => ChartToolbarVm.HasGrowOnlyScaleOptionAxisY = value;
        }

        public bool HasToolbarSaveOption
        {
            get => ChartToolbarVm.HasSaveOption;
            set => ChartToolbarVm.HasSaveOption = value;
        }

        public bool HasToolbarResetDataOption
        {
            get => ChartToolbarVm.HasResetDataOption;
            set => ChartToolbarVm.HasResetDataOption = value;
        }
        #endregion

        #region from parent chart

        /// <summary>
        /// Each property in this region reads and writes the chart. Change notifications come back
        /// from the chart through ChartVm_PropertyChanged under the same property name.
        /// </summary>
        public bool AxisYIsReversed
        {
            get => ChartVm.AxisYIsReversed;
            set => ChartVm.AxisYIsReversed = value;
        }

        public bool AutoScaleXIsActive
        {
            get => ChartVm.AutoScaleXIsActive;
            set => ChartVm.AutoScaleXIsActive = value;
        }

        public bool AutoScaleYIsActive
        {
            get => ChartVm.AutoScaleYIsActive;
            set => ChartVm.AutoScaleYIsActive = value;
        }

        public bool GrowOnlyScaleYIsActive
        {
            get => ChartVm.GrowOnlyScaleYIsActive;
            set => ChartVm.GrowOnlyScaleYIsActive = value;
        }

        public object Tag
        {
            get => ChartVm.Tag;
            set => ChartVm.Tag = value;
        }

        public bool RectangleZoomIsActive
        {
            get => ChartVm.RectangleZoomIsActive;
            set => ChartVm.RectangleZoomIsActive = value;
        }

        public bool IsPaused
        {
            get => ChartVm.IsPaused;
            set => ChartVm.IsPaused = value;
        }

        public string AxisXLabel
        {
            get => AxisXLabelVm.Label;
            set => AxisXLabelVm.Label = value;
        }

        public string AxisYLabel
        {
            get => AxisYLabelVm.Label;
            set => AxisYLabelVm.Label = value;
        }

        /// <summary>
        /// The setter runs on the UI thread through Execute.OnUIThread and sets the unit on the
        /// chart, on the X label and on every slider and range slider whose orientation is
        /// Vertical. Each list is locked while it is updated, so code that adds or clears sliders
        /// can only be kept out by locking the same list object.
        /// </summary>
        public Unit AxisXUnit
        {
            get => ChartVm.AxisXUnit;
            set
            {
                Execute.OnUIThread(() =>
                {
                    ChartVm.AxisXUnit = value;
                    AxisXLabelVm.Unit = value;

                    lock (Sliders)
                        Sliders.Where(slider => slider.Orientation == SliderOrientation.Vertical)
                            .Apply(slider => slider.Unit = value);

                    lock (RangeSliders)
                        RangeSliders.Where(rangeSlider => rangeSlider.Orientation == SliderOrientation.Vertical)
                            .Apply(rangeSlider => rangeSlider.Unit = value);
                });
            }
        }

        /// <summary>
        /// Mirrors AxisXUnit, except that the Y unit goes to the sliders and range sliders whose
        /// orientation is Horizontal.
        /// </summary>
        public Unit AxisYUnit
        {
            get => ChartVm.AxisYUnit;
            set
            {
                Execute.OnUIThread(() =>
                {
                    ChartVm.AxisYUnit = value;
                    AxisYLabelVm.Unit = value;

                    lock (Sliders)
                        Sliders.Where(slider => slider.Orientation == SliderOrientation.Horizontal)
                            .Apply(slider => slider.Unit = value);

                    lock (RangeSliders)
                        RangeSliders.Where(rangeSlider => rangeSlider.Orientation == SliderOrientation.Horizontal)
                            .Apply(rangeSlider => rangeSlider.Unit = value);
                });
            }
        }

        public NumberFormat MainNumberFormatAxisX
        {
            get => ChartVm.MainNumberFormatAxisX;
            set => ChartVm.MainNumberFormatAxisX = value;
        }

        public NumberFormat MainNumberFormatAxisY
        {
            get => ChartVm.MainNumberFormatAxisY;
            set => ChartVm.MainNumberFormatAxisY = value;
        }

        /// <summary>
        /// Write-only: the tick configuration goes straight to the chart, and this class has no
        /// getter for it.
        /// </summary>
        public IAxisTickConfig ManualAxisTickConfigAxisX
        {
            set => ChartVm.ManualAxisTickConfigAxisX = value;
        }

        public IAxisTickConfig ManualAxisTickConfigAxisY
        {
            set => ChartVm.ManualAxisTickConfigAxisY = value;
        }
#nullable enable
        public Color BackgroundColor { get => ChartVm.BackgroundColor; set => ChartVm.BackgroundColor = value; }
#nullable disable
        #endregion

        #region public methods

        /// <summary>
        /// Does nothing when the chart does not implement ICanResetData. The toolbar's reset-data
        /// press is bound to this method.
        /// </summary>
        public void ResetData()
        {
            (ChartVm as ICanResetData)?.ResetData();
        }

        /// <summary>
        /// Runs base disposal first, then drops the unit parameter subscriptions so no unit event
        /// reaches a disposed object, then disposes the child view models. The chart handler is
        /// detached before ChartVm.Dispose so a disposing chart cannot notify this object.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            _boundAxisXUnitParameter?.UnsubscribeUnitChanged(BoundAxisXUnitParameter_UnitChanged);
            _boundAxisYUnitParameter?.UnsubscribeUnitChanged(BoundAxisYUnitParameter_UnitChanged);

            ValueOverTimeGraphLegendVm.Dispose();
            ChartToolbarVm.Dispose();
            StateGraphSelectorVm.Dispose();
            ScaleTypeYAxisSelectorVm.Dispose();
            AxisYLabelVm.Dispose();
            AxisXLabelVm.Dispose();
            ChartVm.PropertyChanged -= ChartVm_PropertyChanged;
            ChartVm.Dispose();
            YAxisSettingsVm.Dispose();
        }

        /// <summary>
        /// This method and the others down to GetMajorTicksOfAxisY only forward to the chart with
        /// the same arguments; range and tick behaviour are up to TChart.
        /// </summary>
        public void SetAxesRangesByCode(double yRangeMin, double yRangeMax, double xRangeMin, double xRangeMax)
        {
            ChartVm.SetAxesRangesByCode(yRangeMin, yRangeMax, xRangeMin, xRangeMax);
        }

        public void ResetAxesRanges()
        {
            ChartVm.ResetAxesRanges();
        }

        public void SetAxisXRangeByCode(double xRangeMin, double xRangeMax)
        {
            ChartVm.SetAxisXRangeByCode(xRangeMin, xRangeMax);
        }

        public void SetAxisYRangeByCode(double xRangeMin, double xRangeMax)
        {
            ChartVm.SetAxisYRangeByCode(xRangeMin,xRangeMax);
        }

        public void ResetAxisXRange()
        {
            ChartVm.ResetAxisXRange();
        }

        public void ResetAxisYRange()
        {
            ChartVm.ResetAxisYRange();
        }

        public void CustomizeTicksAutomaticallyOnAxisX()
        {
            ChartVm.CustomizeTicksAutomaticallyOnAxisX();
        }

        public void CustomizeTicksAutomaticallyOnAxisY()
        {
            ChartVm.CustomizeTicksAutomaticallyOnAxisY();
        }

        public void CustomizeTicksManuallyOnAxisX()
        {
            ChartVm.CustomizeTicksManuallyOnAxisX();
        }

        public void CustomizeTicksManuallyOnAxisY()
        {
            ChartVm.CustomizeTicksManuallyOnAxisY();
        }

        public double[] GetMajorTicksOfAxisX()
        {
            return ChartVm.GetMajorTicksOfAxisX();
        }

        public double[] GetMajorTicksOfAxisY()
        {
            return ChartVm.GetMajorTicksOfAxisY();
        }

        /// <summary>
        /// Detaches from the previously bound parameter first, so only one parameter drives the X
        /// unit at a time. The new parameter is dereferenced, so it must not be null. Its current
        /// unit is applied at once through AxisXUnit, which also updates the label and the sliders.
        /// </summary>
        public void BindAxisXUnitToParameter(IUnitProvidingParameter parameter)
        {
            _boundAxisXUnitParameter?.UnsubscribeUnitChanged(BoundAxisXUnitParameter_UnitChanged);

            _boundAxisXUnitParameter = parameter;
            _boundAxisXUnitParameter.UnitChanged += BoundAxisXUnitParameter_UnitChanged;
            AxisXUnit = _boundAxisXUnitParameter.Unit;
        }

        /// <summary>
        /// Same pattern as BindAxisXUnitToParameter, with the unit going through AxisYUnit.
        /// </summary>
        public void BindAxisYUnitToParameter(IUnitProvidingParameter parameter)
        {
            _boundAxisYUnitParameter?.UnsubscribeUnitChanged(BoundAxisYUnitParameter_UnitChanged);

            _boundAxisYUnitParameter = parameter;
            _boundAxisYUnitParameter.UnitChanged += BoundAxisYUnitParameter_UnitChanged;
            AxisYUnit = _boundAxisYUnitParameter.Unit;
        }

        public void BindAxisXOffsetToParameter(ILongParameter parameter, float scaleFactor)
        {
            ChartVm.BindAxisXOffsetToParameter(parameter, scaleFactor);
        }

        /// <summary>
        /// scaleFactor defaults to 1 and is passed through unchanged, as it is for the offset
        /// binding above.
        /// </summary>
        public void BindAxisXRangeToParameters(IDeviceParameter minRangeParameter, IDeviceParameter maxRangeParameter,
            float scaleFactor = 1)
        {
            ChartVm.BindAxisXRangeToParameters(minRangeParameter, maxRangeParameter, scaleFactor);
        }

        public void StartRefreshTrigger()
        {
            ChartVm.StartRefreshTrigger();
        }

        public void StopRefreshTrigger()
        {
            ChartVm.StopRefreshTrigger();
        }

        /// <summary>
        /// The slider is created and kept by the chart, which is why it appears in Sliders or
        /// RangeSliders; selfLimiting defaults to true and is passed through unchanged.
        /// </summary>
        public ChartRangeSlider<T> AddRangeSlider<T>(ChartRangeSliderConfig chartRangeSliderConfig, IValueHandler<T> lowerValueHandler, IValueHandler<T> upperValueHandler,
            bool selfLimiting = true)
        {
            return ChartVm.AddRangeSlider(chartRangeSliderConfig, lowerValueHandler, upperValueHandler, selfLimiting);
        }

        public ChartSlider<T> AddSlider<T>(ChartSliderConfig chartSliderConfig, IValueHandler<T> valueHandler)
        {
            return ChartVm.AddSlider(chartSliderConfig, valueHandler);
        }

        public void ClearSliders()
        {
            ChartVm.ClearSliders();
        }

        public void ClearRangeSliders()
        {
            ChartVm.ClearRangeSliders();
        }

        public void ResetView()
        {
            ChartVm.ResetView();
        }

        public IEnumerable<IChartData> GetDataForStoring()
        {
            return ChartVm.GetDataForStoring();
        }

        public void ReadSettings()
        {
            ChartVm.ReadSettings();
        }

        public void UpdateRequestedAxisYWidth(IEnumerable<IHaveSyncableAxisYWidth> others)
        {
            ChartVm.UpdateRequestedAxisYWidth(others);
        }

        public void SetAxisXTickLabelsFontSize(double fontSize)
        {
            ChartVm.SetAxisXTickLabelsFontSize(fontSize);
        }

        public void SetAxisYTickLabelsFontSize(double fontSize)
        {
            ChartVm.SetAxisYTickLabelsFontSize(fontSize);
        }

        /// <summary>
        /// Rebuilds the state graph list by clearing it and then adding each graph on the UI
        /// thread, one action per graph. It throws InvalidCastException when the chart does not
        /// implement IHaveStateOverTimeGraphs. BindChartVmToToolBarVm binds this method to changes
        /// of the graph collection.
        /// </summary>
        public void UpdateStateGraphSelectorItems()
        {
            Execute.OnUIThread(() => { StateGraphSelectorVm.Items.Clear(); });

            var graphs = (ChartVm as IHaveStateOverTimeGraphs)?.StateOverTimeGraphs.Graphs ??
                         throw new InvalidCastException(nameof(ChartVm));

            // ToList takes a snapshot, so the adds run over a fixed set of graphs even if the
            // collection changes meanwhile.
            graphs.ToList().ForEach(graph => { Execute.OnUIThread(() => { StateGraphSelectorVm.Items.Add(graph); }); });
        }

        public void SaveDataInCsv()
        {
            // The data is collected before the dialog opens. A cancelled or failed dialog gives a
            // null path, and the method then returns without saving.
            var dataForStoring = ChartVm.GetDataForStoring();
            var path = OpenFileDialogAndGetPath();

            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            // The X axis major ticks are passed to storage together with both axis configs, the
            // data and the chosen path.
            var majorTicksOfAxisX = GetMajorTicksOfAxisX();
            _chartDataStorage.Save(ConfigAxisX, ConfigAxisY, majorTicksOfAxisX, dataForStoring, path);
        }
        #endregion

        #region private methods

        /// <summary>
        /// The X maximum range set by code is cast to int, which drops the fraction; for example,
        /// 59.9 becomes 59.
        /// </summary>
        public void ConfigureAxisXLabelAsTimeLabel()
        {
            AxisXLabelVm.ConfigureAsTimeLabel((int)ConfigAxisX.MaxRangeByCode);
        }

        private void BindChartVmToToolBarVm()
        {
            // Toolbar reset and save presses are bound to this view model's ResetData and
            // SaveDataInCsv, and this wiring happens for every chart type.
            BindMethods(nameof(ResetData), ChartToolbarVm, nameof(ChartToolbarVm.OnResetDataPressed));
            BindMethods(nameof(SaveDataInCsv), ChartToolbarVm, nameof(ChartToolbarVm.OnSavePressed));

            // All further wiring needs the chart to be IItemBindable. Without it, the toolbar
            // offers only reset and save behaviour.
            if (ChartVm is not IItemBindable itemBindableChart)
                return;

            // Chart-to-toolbar direction: view reset, pause, auto-scale, grow-only and zoom state
            // on the chart are bound to the toolbar.
            itemBindableChart.BindMethods(nameof(ResetView), ChartToolbarVm, nameof(ChartToolbarVm.OnViewResetPressed));
            itemBindableChart.BindProperties(nameof(IsPaused), ChartToolbarVm, nameof(ChartToolbarVm.IsPaused));
            itemBindableChart.BindProperties(nameof(AutoScaleXIsActive), ChartToolbarVm, nameof(ChartToolbarVm.AutoScaleXIsActive));
            itemBindableChart.BindProperties(nameof(AutoScaleYIsActive), ChartToolbarVm, nameof(ChartToolbarVm.AutoScaleYIsActive));
            itemBindableChart.BindProperties(nameof(GrowOnlyScaleYIsActive), ChartToolbarVm, nameof(ChartToolbarVm.GrowOnlyScaleYIsActive));
            itemBindableChart.BindProperties(nameof(RectangleZoomIsActive), ChartToolbarVm, nameof(ChartToolbarVm.RectangleZoomIsActive));

            if (ChartVm is IHaveSelectedScaleTypeAxisYDescriptor)
            {
                itemBindableChart.BindProperties(nameof(SelectedScaleTypeAxisYDescriptor), ScaleTypeYAxisSelectorVm,
                    nameof(ScaleTypeYAxisSelectorVm.SelectedItem),
                    selectedItem => (ScaleTypeDescriptor)selectedItem);
            }

            // The toolbar's auto-scale flags are seeded from the chart before the toolbar-to-chart
            // bindings are added, so both sides start equal.
            ChartToolbarVm.AutoScaleXIsActive = ChartVm.AutoScaleXIsActive;
            ChartToolbarVm.AutoScaleYIsActive = ChartVm.AutoScaleYIsActive;

            // Toolbar-to-chart direction: together with the bindings above, these make pause,
            // zoom, auto-scale and grow-only state two-way.
            ChartToolbarVm.BindProperties(nameof(ChartToolbarVm.IsPaused), itemBindableChart,
                nameof(ChartVm.IsPaused));
            ChartToolbarVm.BindProperties(nameof(ChartToolbarVm.RectangleZoomIsActive), itemBindableChart,
                nameof(ChartVm.RectangleZoomIsActive));
            ChartToolbarVm.BindProperties(nameof(ChartToolbarVm.AutoScaleXIsActive), itemBindableChart,
                nameof(ChartVm.AutoScaleXIsActive));
            ChartToolbarVm.BindProperties(nameof(ChartToolbarVm.AutoScaleYIsActive), itemBindableChart,
                nameof(ChartVm.AutoScaleYIsActive));
            ChartToolbarVm.BindProperties(nameof(ChartToolbarVm.GrowOnlyScaleYIsActive), itemBindableChart,
                nameof(ChartVm.GrowOnlyScaleYIsActive));

            // For charts with state graphs, the selector list is rebuilt whenever the graph
            // collection changes. The selection is bound both ways between the selector and the
            // chart, and the selector's object item is cast to StateOverTimeGraph.
            if (ChartVm is IHaveStateOverTimeGraphs haveLowerUpperStateOverTimeGraph)
            {
                BindMethodToCollection(nameof(UpdateStateGraphSelectorItems),
                    haveLowerUpperStateOverTimeGraph.StateOverTimeGraphs.Graphs);

                itemBindableChart.BindProperties(nameof(IHaveStateOverTimeGraphs.SelectedStateOverTimeGraph),
                    StateGraphSelectorVm, nameof(ChartPropertySelectorViewModel.SelectedItem),
                    selectedItem => (StateOverTimeGraph)selectedItem);
                StateGraphSelectorVm.BindProperties(nameof(ChartPropertySelectorViewModel.SelectedItem),
                    itemBindableChart, nameof(IHaveStateOverTimeGraphs.SelectedStateOverTimeGraph));
            }

            // The primary X axis unit feeds the X label. The label's maximum ranges are copied
            // from the axis before the code maximum is bound, so the label starts with the axis
            // values.
            if (ChartVm is IHavePrimaryAxisX primaryAxisX)
            {
                var axis = primaryAxisX.PrimaryAxisX;
                axis.BindProperties(nameof(PrimaryAxisX.Unit), AxisXLabelVm, nameof(AxisXLabelVm.Unit));
                AxisXLabelVm.MaxRangeByCode = axis.ConfiguredMaximumByCode;
                AxisXLabelVm.MaxRangeByUser = axis.ConfiguredMaximumByUser;
                AxisXLabelVm.BindProperties(nameof(AxisXLabelVm.MaxRangeByCode), axis,
                    nameof(PrimaryAxisX.ConfiguredMaximumByCode));

                // When the chart accepts user ranges, a change of the label's user maximum calls
                // SetAxisXMaxRangeByUser with the new value, and the axis's user maximum is bound
                // back to the label.
                if (ChartVm is ICanSetAxesRangesByUser)
                {
                    itemBindableChart.BindMethodToPropertyWithParameter(nameof(ICanSetAxesRangesByUser.SetAxisXMaxRangeByUser),
                        AxisXLabelVm, nameof(AxisXLabelVm.MaxRangeByUser));
                    AxisXLabelVm.BindProperties(nameof(AxisXLabelVm.MaxRangeByUser),
                        axis, nameof(PrimaryAxisX.ConfiguredMaximumByUser));
                }
            }

            // The primary Y axis unit feeds the Y label, and each configured minimum and maximum,
            // by code and by user, reaches the Y settings through its Set method.
            if (ChartVm is IHavePrimaryAxisY primaryAxisY)
            {
                var axis = primaryAxisY.PrimaryAxisY;
                axis.BindProperties(nameof(PrimaryAxisY.Unit), AxisYLabelVm, nameof(AxisYLabelVm.Unit));
                YAxisSettingsVm.BindMethodToPropertyWithParameter(nameof(YAxisSettingsViewModel.SetMinimumByCode), axis,
                    nameof(PrimaryAxisY.ConfiguredMinimumByCode));
                YAxisSettingsVm.BindMethodToPropertyWithParameter(nameof(YAxisSettingsViewModel.SetMaximumByCode), axis,
                    nameof(PrimaryAxisY.ConfiguredMaximumByCode));
                YAxisSettingsVm.BindMethodToPropertyWithParameter(nameof(YAxisSettingsViewModel.SetMinimumByUser), axis,
                    nameof(PrimaryAxisY.ConfiguredMinimumByUser));
                YAxisSettingsVm.BindMethodToPropertyWithParameter(nameof(YAxisSettingsViewModel.SetMaximumByUser), axis,
                    nameof(PrimaryAxisY.ConfiguredMaximumByUser));

                // Edits of the user minimum and maximum in the Y settings call the chart's user
                // range setters with the new value.
                if (ChartVm is ICanSetAxesRangesByUser)
                {
                    itemBindableChart.BindMethodToPropertyWithParameter(
                        nameof(ICanSetAxesRangesByUser.SetAxisYMinRangeByUser), YAxisSettingsVm,
                        nameof(YAxisSettingsViewModel.ConfiguredMinimumByUser));
                    itemBindableChart.BindMethodToPropertyWithParameter(
                        nameof(ICanSetAxesRangesByUser.SetAxisYMaxRangeByUser), YAxisSettingsVm,
                        nameof(YAxisSettingsViewModel.ConfiguredMaximumByUser));
                }
            }

            // Reversed and AutoScaleYIsActive are seeded from the chart and then bound both ways
            // between the Y settings and the chart, so a change on either side reaches the other.
            YAxisSettingsVm.Reversed = ChartVm.AxisYIsReversed;
            YAxisSettingsVm.BindProperties(nameof(YAxisSettingsViewModel.Reversed),
                itemBindableChart, nameof(IChartAreaViewModel.AxisYIsReversed));
            itemBindableChart.BindProperties(nameof(IChartAreaViewModel.AxisYIsReversed),
                YAxisSettingsVm, nameof(YAxisSettingsViewModel.Reversed));

            YAxisSettingsVm.AutoScaleYIsActive = ChartVm.AutoScaleYIsActive;
            YAxisSettingsVm.BindProperties(nameof(YAxisSettingsViewModel.AutoScaleYIsActive),
                itemBindableChart, nameof(IChartAreaViewModel.AutoScaleYIsActive));
            itemBindableChart.BindProperties(nameof(IChartAreaViewModel.AutoScaleYIsActive),
                YAxisSettingsVm, nameof(YAxisSettingsViewModel.AutoScaleYIsActive));
        }

        /// <summary>
        /// Adds the supported descriptors in the order the axis config returns them. The default is
        /// the first item equal (==) to the initial descriptor, and null if none matches;
        /// GetInitialSelectedScaleTypeDescriptor is called again for each item checked.
        /// </summary>
        private void ConfigureScaleTypeYAxisSelector()
        {
            ConfigAxisY.GetSupportedScaleTypeDescriptors().ToList().ForEach(scaleTypeDescriptor =>
            {
                ScaleTypeYAxisSelectorVm.Items.Add(scaleTypeDescriptor);
            });
            ScaleTypeYAxisSelectorVm.SetDefaultSelectedItem(
                ScaleTypeYAxisSelectorVm.Items.FirstOrDefault(scaleTypeDescriptor =>
                    scaleTypeDescriptor == ConfigAxisY.GetInitialSelectedScaleTypeDescriptor()));
        }

        /// <summary>
        /// Opens the dialog at the last used export path, with a CSV filter and a suggested name.
        /// It returns null when the dialog is cancelled. The chosen path is stored as the last used
        /// path only after the user confirms.
        /// </summary>
        private string OpenFileDialogAndGetPath()
        {
            try
            {
                var fileSystemDialog = new FileSystemDialog(_lastUsedPathsService.GetPath(LastUsedChartDataExportPathKey));
                var showFileDialog = fileSystemDialog.OpenSelectOrCreateFile(
                    "*.csv", 
                        "CSV File|*.csv",
                    CreateFileName());
                
                if (!showFileDialog)
                {
                    return null;
                }

                _lastUsedPathsService.SetPath(LastUsedChartDataExportPathKey, fileSystemDialog.Result);

                return fileSystemDialog.Result;
            }
            catch (Exception)
            {
                // Any exception while opening the dialog shows a modal message. AsyncContext.Run
                // blocks until the dialog closes, and the method then returns null.
                AsyncContext.Run(() => _windowManager.ShowDialogAsync(new DialogViewModel(
                    "Attention", "Issue occurred while opening file dialog.", DialogSize.Small, DefaultButtons.Ok)));
            }

            return null;
        }

        private string CreateFileName()
        {
            // Builds a timestamp prefix, an underscore, the chart title and .csv, then passes the
            // whole name through CreateValidFileName; a title that is empty still produces a name.
            return $"{DateTime.Now.FormatAsFileNamePrefix()}_{Title}.csv".CreateValidFileName();
        }

        private void ChartVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises the chart's change under the same name, so the forwarding properties of
            // this area notify their listeners.
            NotifyOfPropertyChange(e.PropertyName);
        }

        private void BoundAxisXUnitParameter_UnitChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events.UnitChangedEventArgs e)
        {
            // The unit goes through the setter rather than straight to the chart, so the UI thread
            // marshalling and the label and slider updates still apply.
            AxisXUnit = e.Unit;
        }

        private void BoundAxisYUnitParameter_UnitChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events.UnitChangedEventArgs e)
        {
            AxisYUnit = e.Unit;
        }
        #endregion
    }
}
