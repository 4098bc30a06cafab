/*
 * Turns a pointer position over the chart into a value tooltip for bars drawn as a line
 * collection. UpdateValueAnnotation finds the line nearest to the pointer in X and writes that
 * line's position and height into the annotation, or hides the annotation when there is nothing to
 * show.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation
{
    using System.Linq;
    using System.Windows;

    using ElvaRo.WPF.Charting;
    using ElvaRo.WPF.Charting.Axes;
    using ElvaRo.WPF.Charting.SeriesXY;

    using Axes;

    using Ralrarex.Common.Utils;

    /// <summary>
    /// Tooltip for bars drawn as a line collection: shows the height (AY) of the bar line nearest to
    /// the pointer along the X axis, in the Y axis' label format (with its unit on a primary axis).
    /// SetLineCollection must be called before Enable.
    /// </summary>
    public class LineCollectionAnnotationBehaviour : ValueAnnotationBehaviourBase, ILineCollectionValueAnnotationBehaviour
    {
        /// <summary>
        /// Null until SetLineCollection is called; while it is null, each update only hides the
        /// annotation.
        /// </summary>
        private LineCollection _lineCollection;

        public LineCollectionAnnotationBehaviour(LanneRen lc, ChartConfigurator chartConfigurator, AxisX axisX, AxisY axisY)
            : base(lc, chartConfigurator, axisX, axisY)
        {
        }

        public void SetLineCollection(LineCollection lineCollection)
        {
            _lineCollection = lineCollection;
        }

        protected override void UpdateValueAnnotation(Point mousePosition)
        {
            // Hides the annotation when there is no collection, no axis value for the X pixel, the
            // pointer is outside the graph area, or the collection has no lines. The last check
            // also stops First below from throwing.
            if (_lineCollection == null || !AxisX.CoordToValue((int)mousePosition.X, out var xValue)
                                         || !Lc.ViewXY.IsPositionOverGraphArea((int)mousePosition.X, (int)mousePosition.Y)
                                         || _lineCollection.Lines.Length == 0)
            {
                HideValueAnnotation();
                return;
            }

            // Example: with lines at AX 1, 3 and 5 and the pointer at 3.9, the distances are 2.9,
            // 0.9 and 1.1, so the line at 3 is chosen. On a tie, the earlier line in the array
            // wins.
            var nearest = _lineCollection.Lines.OrderBy(line => System.Math.Abs(line.AX - xValue)).First();
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                ValueAnnotation.TargetAxisValues.X = nearest.AX;
                ValueAnnotation.TargetAxisValues.Y = nearest.AY;
                // A primary Y axis supplies its own format and unit; any other axis uses its label
                // format with no unit.
                ValueAnnotation.Text = ValueAxisY is PrimaryAxisY primaryAxisY
                    ? $"{nearest.AY.ToNumberString(primaryAxisY.NumberFormat)} {primaryAxisY.Unit.GetDescription()}"
                    : nearest.AY.ToNumberString(ValueAxisY.LabelsNumberFormat);
                ValueAnnotation.Visible = true;
                Lc.EndUpdate();
            });
        }

        protected override void HideValueAnnotation()
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                // ValueAnnotation may still be null, and then hiding does nothing.
                if (ValueAnnotation != null)
                {
                    ValueAnnotation.Visible = false;
                }
            });
        }
    }
}
