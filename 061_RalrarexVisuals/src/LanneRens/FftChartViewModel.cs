/*
 * Plots signals whose samples are point arrays, with one line series per signal in Lc, matched to
 * its signal by a Tag equal to the signal's Id. The constructor creates Lc and runs Initialize to
 * configure the axes, legend, general settings and series. It then applies each signal's active
 * state and subscribes to every signal. Each incoming sample is split into X and Y arrays and
 * written to its matching series on the UI thread, with optional axis fitting from the toolbar
 * flags. Dispose detaches the handlers, ends the subscriptions and disposes Lc.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Signals;
using Ralrarex.Common.ViewModels.ItemBindableBase;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.LanneRens.Configuration;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.SeriesXY;
using ElvaRo.WPF.Charting.Views.ViewXY;
using ElvaRo.WPF.Charting.WPFCustomizations;
using Point = System.Windows.Point;

using ChartConfigurator = Ralrarex.Visuals.LanneRens.Configuration.ChartConfigurator;
namespace Ralrarex.Visuals.LanneRens
{
    public class FftChartViewModel : ItemBindableBase, IDeviceDocComponent, IHaveLanneRen
    {
        private readonly IResourceManager _resourceManager;
        private readonly IEnumerable<ISignal<Point[]>> _signal;
        /// <summary>
        /// Resource keys for series colours, picked by each signal's position in _signal.
        /// </summary>
        private readonly string[] _chartColors = {"Color_WebBlue", "Color_WebBlueGraph", "Color_WebRed", "Color_WebOrange"};
        private Font _chartAxisFont;
        private Font _font;
        /// <summary>
        /// Subscription handles kept so Dispose can end them.
        /// </summary>
        private readonly List<IDisposable> _disposables = new List<IDisposable>();

        public FftChartViewModel(
            IEnumerable<ISignal<Point[]>> signal,
            IResourceManager resourceManager,
            IWindowManager windowManager)
        {
            _signal = signal;
            _resourceManager = resourceManager;
            BindMethods(nameof(AutoScaleY), ChartToolbarVm, nameof(ChartToolbarVm.AutoScaleYIsActive));
            BindMethods(nameof(AutoScaleX), ChartToolbarVm, nameof(ChartToolbarVm.AutoScaleXIsActive));
            Lc = ChartUtils.InitializeLanneRen();
            Lc.Height = 400;
            Initialize();
            // The null sender is harmless because the handler ignores it and rescans every signal.
            // This call applies the initial IsActive states before any change event arrives.
            Signal1_IsActiveChanged(null, EventArgs.Empty);

            foreach (var signal1 in _signal)
            {
                // The foreach variable is fresh on each iteration, so each lambda reports the Id
                // of its own signal.
                _disposables.Add(signal1.Subscribe(sample => OnNext(signal1.Id, sample)));
                signal1.IsActiveChanged += Signal1_IsActiveChanged;
            }
        }


        public IChartToolbarViewModel ChartToolbarVm { get; } = new ChartToolbarViewModel()
        {
            IsVisible = true, HasPauseOption = false, HasResetDataOption = false, HasSaveOption = false, HasRectangleZoomOption = false, HasAutoScaleOptionAxisX = true, HasAutoScaleOptionAxisY = true
        };

        public IChartTitleViewModel ChartTitleVm { get; } = new ChartTitleViewModel("FFT", null, null);

        public LanneRen Lc { get; protected set; }

        /// <summary>
        /// Detaches handlers and ends subscriptions before disposing Lc, then runs the base
        /// cleanup.
        /// </summary>
        public override void Dispose()
        {
            foreach (var signal1 in _signal)
            {
                signal1.IsActiveChanged -= Signal1_IsActiveChanged;
            }

            foreach (var disposable in _disposables)
            {
                disposable.Dispose();
            }

            Lc.Dispose();
            base.Dispose();
        }


        /// <summary>
        /// Fits the first X axis inside a BeginUpdate/EndUpdate pair and ignores the isChanged
        /// result.
        /// </summary>
        public void AutoScaleX()
        {
            Execute.OnUIThread(
                () =>
                {
                    Lc.BeginUpdate();
                    Lc.ViewXY.XAxes[0].Fit(out bool isChanged, true);
                    Lc.EndUpdate();
                });
        }

        public void AutoScaleY()
        {
            Execute.OnUIThread(
                () =>
                {
                    Lc.BeginUpdate();
                    Lc.ViewXY.YAxes[0].Fit(10, out bool isChanged, false, true);
                    Lc.EndUpdate();
                });
        }

        /// <summary>
        /// Re-syncs all series at once rather than only the sender's, so one handler serves every
        /// signal. A signal with no series tagged with its Id is skipped.
        /// </summary>
        private void Signal1_IsActiveChanged(object sender, EventArgs e)
        {
            foreach (var signal in _signal)
            {
                var serie = Lc.ViewXY.PointLineSeries.FirstOrDefault(s => s.Tag.Equals(signal.Id));
                if (serie is not null)
                {
                    serie.Visible = signal.IsActive;
                    serie.ShowInLegendBox = signal.IsActive;
                }
            }
        }

        /// <summary>
        /// Turns a sample into the parallel arrays that SetValues takes. For example, points (1,5)
        /// and (2,7) become x [1,2] and y [5,7].
        /// </summary>
        private void OnNext(string signalId, Sample<Point[]> points)
        {
            Execute.OnUIThread(() =>
            {
                Lc.BeginUpdate();
                List<double> xResult = new List<double>();
                List<double> yResult = new List<double>();

                foreach (var item in points.Value)
                {
                    xResult.Add(item.X);
                    yResult.Add(item.Y);
                }

                // Fitting is driven by the toolbar's active flags and is checked again on every
                // sample.
                if (ChartToolbarVm.AutoScaleYIsActive)
                {
                    AutoScaleY();
                }

                if (ChartToolbarVm.AutoScaleXIsActive)
                {
                    AutoScaleX();
                }

                // The null-conditional drops samples whose Id matches no series tag.
                Lc.ViewXY.PointLineSeries
                    .FirstOrDefault(s => s.Tag.Equals(signalId))
                    ?.SetValues(xResult.ToArray(), yResult.ToArray());
                Lc.EndUpdate();
            });
        }

        /// <summary>
        /// Each font stays null when its resource lookup returns null, because the cast and ?. both
        /// pass null through.
        /// </summary>
        private void InitializeFont()
        {
            var font = (UIFont)_resourceManager.GetResource("Font_ChartTickLabels");
            _font = font?.CreateDrawingFont();
            var chartAxisLabels = (UIFont) _resourceManager.GetResource("Font_ChartAxisLabels");
            _chartAxisFont = chartAxisLabels?.CreateDrawingFont();
        }

        /// <summary>
        /// Fonts are loaded first because AddXAxis and AddLegendBox read _font and _chartAxisFont.
        /// The chart changes are grouped between BeginUpdate and EndUpdate.
        /// </summary>
        private void Initialize()
        {
            InitializeFont();
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                Lc.ChartRenderOptions.FontsQuality = FontsRenderingQuality.Highest;
                Lc.ViewXY.BarViewOptions.Grouping = BarsGrouping.ByLocation;
                AddXAxis();
                AddYAxis();
                AddLegendBox();
                ApplyGeneralSettings();
                // The index is read for the line colour, then read and advanced for the title
                // colour. The line and title therefore share one key: the first signal uses
                // Color_WebBlue and the second uses Color_WebBlueGraph.
                int index = 0;
                foreach (var sample in _signal)
                {
                    var serie = new PointLineSeries();
                    serie.AssignXAxisIndex = 0;
                    serie.AssignYAxisIndex = 0;
                    serie.LineStyle.Color = (System.Windows.Media.Color)_resourceManager.GetResource(_chartColors[index]);
                    // This tag is the key that Signal1_IsActiveChanged and OnNext use to find the
                    // series.
                    serie.Tag = sample.Id;
                    serie.Title.Text = sample.Name;
                    serie.Title.Visible = false;
                    serie.Title.Color = (System.Windows.Media.Color)_resourceManager.GetResource(_chartColors[index++]);
                    // Series start out of the legend, and the constructor's
                    // Signal1_IsActiveChanged call then sets this from IsActive.
                    serie.ShowInLegendBox = false;
                    Lc.ViewXY.PointLineSeries.Add(serie);
                }

                Lc.EndUpdate();
            });
        }

        /// <summary>
        /// Restyles the first existing legend box with a transparent fill and no border. It is
        /// placed at a custom offset of 500 by 30, with a 10-point category font built from the
        /// tick-label font.
        /// </summary>
        private void AddLegendBox()
        {
            LegendBoxXY legendBox = Lc.ViewXY.LegendBoxes[0];
            legendBox.BorderColor = System.Windows.Media.Colors.Transparent;
            legendBox.BorderWidth = 0;
            legendBox.Fill.Color = System.Windows.Media.Colors.Transparent;
            legendBox.Fill.Style = RectFillStyle.ColorOnly;
            legendBox.Fill.GradientFill = GradientFill.Solid;
            legendBox.Highlight = Highlight.None;
            legendBox.HighlightSeriesOnTitle = false;
            legendBox.HighlightSeriesTitleColor = System.Windows.Media.Colors.Black;
            legendBox.Layout = LegendBoxLayout.Automatic;
            legendBox.SeriesTitleColor = System.Windows.Media.Colors.Black;
            legendBox.Shadow.Visible = false;
            legendBox.ShowCheckboxes = false;
            legendBox.UseSeriesTitlesColors = false;
            legendBox.Visible = true;
            legendBox.Position = LegendBoxPositionXY.CustomOffset;
            legendBox.Offset.X = 500;
            legendBox.Offset.Y = 30;
            legendBox.CategoryFont = new WpfFont(_font) {Size = 10};
        }

        /// <summary>
        /// The shared Y configuration is applied first so that the title and the starting range of
        /// 0 to 25000 set here take precedence.
        /// </summary>
        private void AddYAxis()
        {
            var axis = Lc.ViewXY.YAxes[0];
            var configurator = new ChartConfigurator(_resourceManager);
            configurator.ApplyCommonYAxisConfiguration(axis);
            axis.AutoDivSeparationPercent = 100;
            axis.Title.Text = "Signal";
            axis.Minimum = 0;
            axis.Maximum = 25000;
        }

        /// <summary>
        /// The common X configuration runs first, and the settings below override it. They fix the
        /// range at 0 to 9 with no scrolling, and the labels are formatted as "0.##".
        /// </summary>
        private void AddXAxis()
        {
            var configurator = new ChartConfigurator(_resourceManager);
            configurator.ApplyCommonXAxisConfiguration(Lc.ViewXY.XAxes[0]);
            Lc.ViewXY.XAxes[0].Minimum = 0;
            Lc.ViewXY.XAxes[0].Maximum = 9;
            Lc.ViewXY.XAxes[0].ScrollMode = XAxisScrollMode.None;
            Lc.ViewXY.XAxes[0].Title.Text = "Distance [m]";
            Lc.ViewXY.XAxes[0].ValueType = AxisValueType.Number;
            Lc.ViewXY.XAxes[0].LabelsNumberFormat = "0.##";
            Lc.ViewXY.XAxes[0].Title.Visible = true;
            Lc.ViewXY.XAxes[0].Title.Text = "Distance [m]";
            Lc.ViewXY.XAxes[0].Title.Font = new WpfFont(_chartAxisFont) {Bold = true};
            Lc.ViewXY.XAxes[0].Title.Color = System.Windows.Media.Colors.Black;
            Lc.ViewXY.XAxes[0].Title.AllowUserInteraction = false;
            Lc.ViewXY.XAxes[0].Title.DistanceToAxis = 40;
        }

        /// <summary>
        /// This is called after the axes and legend are configured, so whatever the common chart
        /// configuration sets is applied last.
        /// </summary>
        private void ApplyGeneralSettings()
        {
            var configurator = new ChartConfigurator(_resourceManager);
            configurator.ApplyCommonChartConfiguration(Lc);
        }
    }
}
