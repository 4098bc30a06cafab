/*
 * Shows a value label and a marker on a point series at the data point nearest the mouse.
 * SetPointSeries must be called before Enable, because initialisation, disposal and every mouse
 * update use the PointSeries property, which throws while no series is set. On each mouse move the
 * base calls UpdateValueAnnotation, which either hides the label and marker or moves both to the
 * nearest point and labels the Y value with the axis unit.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation
{
    using System.Windows;

    using ElvaRo.WPF.Charting;
    using ElvaRo.WPF.Charting.Annotations;
    using ElvaRo.WPF.Charting.Axes;
    using ElvaRo.WPF.Charting.EventMarkers;
    using ElvaRo.WPF.Charting.SeriesXY;

    using Axes;

    using Ralrarex.Common.Utils;

    public class PointSeriesAnnotationBehaviour : ValueAnnotationBehaviourBase, IPointSeriesValueAnnotationBehaviour
    {
        /// <summary>
        /// Typed as PrimaryAxisY, which the base only sees as AxisY, so that its Unit and range can
        /// be read.
        /// </summary>
        protected readonly PrimaryAxisY AxisY;
        private PointLineSeries _pointSeries;
        private SeriesEventMarker _valueMarker;

        public PointSeriesAnnotationBehaviour(LanneRen lc, ChartConfigurator chartConfigurator, AxisX axisX, PrimaryAxisY axisY)
            : base(lc, chartConfigurator, axisX, axisY)
        {
            AxisY = axisY;
        }

        /// <summary>
        /// Throws with a message naming SetPointSeries instead of failing on a plain null.
        /// </summary>
        private PointLineSeries PointSeries => _pointSeries ??
                                               throw new System.NullReferenceException(
                                                   $"Internal {nameof(PointSeries)} variable needs to be initialized via {nameof(SetPointSeries)}");

        public void SetPointSeries(PointLineSeries pointSeries)
        {
            _pointSeries = pointSeries;
        }

        public override void DisposeValueAnnotation()
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                // The marker is taken off the series before it is disposed; the base then removes
                // the label and the mouse handlers.
                PointSeries.SeriesEventMarkers.Remove(_valueMarker);
                _valueMarker?.Dispose();
                _valueMarker = null;
                Lc.EndUpdate();
            });
            base.DisposeValueAnnotation();
        }

        protected override void InitializeValueAnnotation()
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                _valueMarker = new SeriesEventMarker();
                PointSeries.SeriesEventMarkers.Add(_valueMarker);
                ChartConfigurator.CustomizeAsValueMarker(_valueMarker);
                Lc.EndUpdate();
            });
            base.InitializeValueAnnotation();
        }

        protected override void UpdateValueAnnotation(Point mousePosition)
        {
            bool isMouseOverPointSeries = PointSeries.IsPositionOver((int)mousePosition.X, (int)mousePosition.Y);
            bool dataPointFound = PointSeries.SolveNearestDataPointByCoord(
                (int)mousePosition.X,
                (int)mousePosition.Y,
                out double xValue,
                out double yValue,
                out int _);
            // Both the hit test and a nearest point are needed; otherwise the label and marker are
            // hidden.
            if (isMouseOverPointSeries == false || dataPointFound == false)
            {
                HideValueAnnotation();
                return;
            }
            ShowValueAnnotationOn(xValue, yValue);
        }

        protected override void HideValueAnnotation()
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                ValueAnnotation.Visible = false;
                _valueMarker.Visible = false;
                Lc.EndUpdate();
            });
        }

        private void ShowValueAnnotationOn(double xValue, double yValue)
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                // A whole number such as 4.0 gives 4.0 % 1 == 0 and uses the Long format, while
                // 4.5 uses Decimal.
                NumberFormat numberFormat = yValue % 1 == 0 ? NumberFormat.Long : NumberFormat.Decimal;
                // A label without target values is rebuilt once; if it still has none, the update
                // bracket is closed and nothing is shown.
                if (ValueAnnotation.TargetAxisValues == null)
                {
                    DisposeValueAnnotation();
                    InitializeValueAnnotation();
                    if (ValueAnnotation.TargetAxisValues == null)
                    {
                        Lc.EndUpdate();
                        return;
                    }
                }
                ValueAnnotation.TargetAxisValues.X = xValue;
                ValueAnnotation.TargetAxisValues.Y = yValue;
                // The label holds the Y value in the chosen format followed by the description of
                // the axis unit.
                ValueAnnotation.Text = $"{yValue.ToNumberString(numberFormat.GetDescription(), 15)} {AxisY.Unit.GetDescription()}";
                ValueAnnotation.Visible = true;
                _valueMarker.XValue = xValue;
                _valueMarker.YValue = yValue;
                _valueMarker.Visible = true;
                // The offset depends on TargetAxisValues.Y, so it is set only after Y is updated.
                SetOffsetOnValueAnnotation();
                Lc.EndUpdate();
            });
        }

        private void SetOffsetOnValueAnnotation()
        {
            double viewSize = System.Math.Abs(AxisY.Maximum - AxisY.Minimum);
            // The threshold lies one fifth of the axis span below its Maximum; with an axis of
            // 0..100 it is 80, so y = 90 gets offset (0, 40) and y = 50 gets (0, -40), flipping
            // the label to the other side near the top.
            double yMaxOutest = AxisY.Maximum - viewSize / 5;
            ValueAnnotation.LocationRelativeOffset = ValueAnnotation.TargetAxisValues.Y > yMaxOutest
                ? new PointDoubleXY(0, 40)
                : new PointDoubleXY(0, -40);
        }
    }
}
