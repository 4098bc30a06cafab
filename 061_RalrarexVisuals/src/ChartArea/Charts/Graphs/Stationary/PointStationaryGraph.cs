/*
 * Draws a data source's active points as markers without connecting lines, each with a title
 * annotation and a dotted vertical segment. The constructor adds a LineCollection for the segments
 * alongside the base class's point series. Each DataChanged rebuilds the series, the titles and
 * the segments from the data source's current points, not from the event's argument. The title
 * annotations are tracked in a list so they can be removed and disposed on the next rebuild and on
 * Dispose.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.Stationary
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using ElvaRo.WPF.Charting;
    using ElvaRo.WPF.Charting.Annotations;
    using ElvaRo.WPF.Charting.Axes;
    using ElvaRo.WPF.Charting.SeriesXY;

    using DataSources.Stationary.Lines;
    using DataSources.Stationary.Points;

    public class PointStationaryGraph : StationaryGraphBase
    {
        /// <summary>
        /// Kept with its point-specific type to read IsActive, Title and the coordinates, while the
        /// base holds the same object as IStationaryDataSource.
        /// </summary>
        private readonly IPointStationaryDataSource _dataSource;
        private LineCollection _lineCollection;
        private readonly List<AnnotationXY> _pointTitleAnnotations = new List<AnnotationXY>();

        public PointStationaryGraph(
            LanneRen lc,
            AxisX axisX,
            AxisY axisY,
            IPointStationaryDataSource dataSource,
            Color color,
            ChartConfigurator chartConfigurator)
            : base(string.Empty, lc, axisX, axisY, dataSource, color, chartConfigurator)
        {
            _dataSource = dataSource;
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                _lineCollection = new LineCollection(Lc.ViewXY, AxisX, AxisY);
                Lc.ViewXY.LineCollections.Add(_lineCollection);
                ChartConfigurator.CustomizeAsDottedLine(_lineCollection, color, 1.5);
                ChartConfigurator.CustomizeAsPointsWithoutLine(PointSeries, color, 15);
                Lc.EndUpdate();
            });
        }

        public override void Dispose()
        {
            // This class's own chart objects are removed first; base.Dispose then sets IsDisposed,
            // detaches the handler and disposes the data source.
            RemoveAndDisposePointTitleAnnotations();
            RemoveAndDisposeLineCollection();
            base.Dispose();
        }

        protected override void DataSource_DataChanged(object sender, IEnumerable<Point> points)
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                // A change that reaches this delegate after Dispose must not touch the removed
                // series or line collection.
                if (IsDisposed)
                {
                    return;
                }
                Lc.BeginUpdate();
                // The event's points are ignored and only points with IsActive set are plotted, so
                // inactive points drop out of the series and the titles alike.
                UpdatePointSeries(_dataSource.Points
                    .Where(point => point.IsActive)
                    .Select(point => new Point(point.XValue, point.YValue)));
                UpdatePointTitleAnnotations();
                Lc.EndUpdate();
            });
        }

        private void UpdatePointTitleAnnotations()
        {
            // Full rebuild: old titles and segments go before new ones are made, so titles never
            // pile up across updates.
            RemoveAndDisposePointTitleAnnotations();
            ClearLineCollection();
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                List<IDataSourcePoint> points =
                    _dataSource.Points
                        .Where(point => point.IsActive)
                        .ToList();
                // One slot per active point, so no active points leaves an empty array.
                _lineCollection.Lines = new SegmentLine[points.Count];
                for (int i = 0; i < points.Count; i++)
                {
                    IDataSourcePoint point = points[i];
                    AddTitleAnnotationToChart(point);
                    // Each segment runs from the point down to the first Y axis's Minimum, or to 0
                    // when the view has no Y axis; for example, point (5, 12) with Minimum -2
                    // gives a segment from (5, 12) to (5, -2).
                    SetSegmentLineOnChart(i, point.XValue, Lc.ViewXY.YAxes.FirstOrDefault()?.Minimum ?? 0, point.YValue);
                }
                Lc.EndUpdate();
            });
        }

        private void SetSegmentLineOnChart(int index, double xPosition, double minYPosition, double maxYPosition)
        {
            _lineCollection.Lines[index] = new SegmentLine { AX = xPosition, AY = maxYPosition, BX = xPosition, BY = minYPosition };
        }

        private void AddTitleAnnotationToChart(IDataSourcePoint point)
        {
            AnnotationXY annotation = new AnnotationXY(Lc.ViewXY, AxisX, AxisY)
            {
                Text = point.Title,
                TargetAxisValues = new PointDoubleXY(point.XValue, point.YValue),
                LocationAxisValues = new PointDoubleXY(0, 0),
                LocationRelativeOffset = new PointDoubleXY(0, -20)
            };
            ChartConfigurator.CustomizeAsTextAnnotation(annotation, Color);
            AddAnnotationToChart(annotation);
        }

        private void AddAnnotationToChart(AnnotationXY annotation)
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.ViewXY.Annotations.Add(annotation);
            });
            _pointTitleAnnotations.Add(annotation);
        }

        private void ClearLineCollection()
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                _lineCollection.Clear();
            });
        }

        private void RemoveAndDisposePointTitleAnnotations()
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                _pointTitleAnnotations.ForEach(annotation =>
                {
                    Lc.ViewXY.Annotations.Remove(annotation);
                });
                Lc.EndUpdate();
            });
            // The list is disposed and emptied after its items are removed from the view, so the
            // next rebuild starts from none.
            _pointTitleAnnotations.DisposeAllAndClear();
        }

        private void RemoveAndDisposeLineCollection()
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                Lc.ViewXY.LineCollections.Remove(_lineCollection);
                _lineCollection.Dispose();
                Lc.EndUpdate();
            });
        }
    }
}
