// Stands in for the ElvaRo WPF charting library's XY view (not served by any registry here). It
// holds the axes, series, lines, bands, cursors and annotations it is given and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ElvaRo.WPF.Charting.Annotations;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.SeriesXY;
using ElvaRo.WPF.Charting.WPFCustomizations;

namespace ElvaRo.WPF.Charting.Views.ViewXY
{
    /// <summary>
    /// Called before a rectangle zoom is applied; setting Cancel keeps the ranges.
    /// </summary>
    public delegate void BeforeZoomingXYEventHandler(object sender, BeforeZoomingXYEventArgs e);

    /// <summary>
    /// The XY view of a chart.
    /// </summary>
    public class ViewXY : IDisposable
    {
        public ViewXY(LanneRen owner)
        {
            Owner = owner;
            AxisLayout = new AxisLayout(this);
            XAxes.Add(new AxisX(this));
            YAxes.Add(new AxisY(this));
            LegendBoxes.Add(new LegendBoxXY(this));
        }

        public event BeforeZoomingXYEventHandler BeforeZooming;

        public LanneRen Owner { get; }

        public List<AxisX> XAxes { get; } = new List<AxisX>();

        public List<AxisY> YAxes { get; } = new List<AxisY>();

        public List<PointLineSeries> PointLineSeries { get; } = new List<PointLineSeries>();

        public List<SampleDataSeries> SampleDataSeries { get; } = new List<SampleDataSeries>();

        public List<BarSeries> BarSeries { get; } = new List<BarSeries>();

        public List<LineCollection> LineCollections { get; } = new List<LineCollection>();

        public List<Band> Bands { get; } = new List<Band>();

        public List<ConstantLine> ConstantLines { get; } = new List<ConstantLine>();

        public List<LineSeriesCursor> LineSeriesCursors { get; } = new List<LineSeriesCursor>();

        public List<AnnotationXY> Annotations { get; } = new List<AnnotationXY>();

        public List<LegendBoxXY> LegendBoxes { get; set; } = new List<LegendBoxXY>();

        public Fill GraphBackground { get; } = new Fill();

        public ViewBorder Border { get; } = new ViewBorder();

        public Thickness Margins { get; set; }

        public ZoomPanOptions ZoomPanOptions { get; } = new ZoomPanOptions();

        public AxisLayout AxisLayout { get; }

        public BarViewOptions BarViewOptions { get; } = new BarViewOptions();

        public bool DropOldSeriesData { get; set; }

        public bool DropOldEventMarkers { get; set; }

        public bool AutoSpaceLegendBoxes { get; set; }

        /// <summary>
        /// Tells whether a point of the control lies inside the graph area: the control's size less
        /// the margins. The stand-in lays nothing out, so its size is the one the control was given.
        /// </summary>
        public bool IsPositionOverGraphArea(int x, int y)
        {
            var width = double.IsNaN(Owner.Width) ? Owner.ActualWidth : Owner.Width;
            var height = double.IsNaN(Owner.Height) ? Owner.ActualHeight : Owner.Height;
            return x >= Margins.Left && x <= width - Margins.Right
                && y >= Margins.Top && y <= height - Margins.Bottom;
        }

        /// <summary>
        /// Forgets the ranges that earlier zooms by the user replaced. The stand-in takes no mouse
        /// input, so it keeps no such ranges.
        /// </summary>
        public void ClearZoomStack()
        {
        }

        /// <summary>
        /// The series of the view that are drawn against axes.
        /// </summary>
        internal IEnumerable<SeriesBaseXY> AllSeries()
        {
            return PointLineSeries.Cast<SeriesBaseXY>().Concat(SampleDataSeries).Concat(BarSeries).Concat(LineCollections);
        }

        public void Dispose()
        {
            foreach (var disposable in XAxes.Cast<IDisposable>().Concat(YAxes).Concat(PointLineSeries)
                         .Concat(SampleDataSeries).Concat(BarSeries).Concat(LineCollections).Concat(Bands).Concat(ConstantLines)
                         .Concat(LineSeriesCursors).Concat(Annotations).ToList())
            {
                disposable.Dispose();
            }
        }
    }
}
