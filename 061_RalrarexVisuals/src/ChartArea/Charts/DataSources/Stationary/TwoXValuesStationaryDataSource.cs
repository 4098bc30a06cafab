/*
 * Produces a two-point line for a stationary chart, from (X1, Y-axis configured minimum) to (X2,
 * Y-axis configured maximum), so the line spans the configured Y range. It republishes both points
 * through DataChanged when started, when any parameter in the set changes and when the primary Y
 * axis range changes. AssignPrimaryAxes must run before StartRefreshTrigger and Dispose, because
 * both read the Y axis.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using MoreLinq;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary
{
    public class TwoXValuesStationaryDataSource : IStationaryDataSource, IPrimaryAxesAssignable
    {
        private readonly TwoXValuesParameterSet _parameterSet;

        /// <summary>
        /// The X values come from the parameter set, so only the Y axis is kept.
        /// </summary>
        private IPrimaryAxisY _primaryAxisY;

        public TwoXValuesStationaryDataSource(TwoXValuesParameterSet parameterSet)
        {
            _parameterSet = parameterSet ?? throw new ArgumentNullException(nameof(parameterSet));
        }

        public event DataAddedHandler DataChanged;

        public void AssignPrimaryAxes(IPrimaryAxisX primaryAxisX, IPrimaryAxisY primaryAxisY)
        {
            _primaryAxisY = primaryAxisY;

            _primaryAxisY.RangeChanged += PrimaryAxisY_RangeChanged;
        }

        public void StartRefreshTrigger()
        {
            // Sends the current line once before subscribing, so the chart has data without
            // waiting for a parameter change.
            DataChanged?.Invoke(this, GenerateNewSamples());

            _parameterSet.GetParameters().ForEach(parameter => parameter.ValueChanged += Parameter_ValueChanged);
        }

        public void StopRefreshTrigger()
        {
            _parameterSet.GetParameters().ForEach(parameter => parameter.ValueChanged -= Parameter_ValueChanged);
        }

        public void Dispose()
        {
            _primaryAxisY.RangeChanged -= PrimaryAxisY_RangeChanged;
            _parameterSet.GetParameters().ForEach(parameter => parameter.ValueChanged -= Parameter_ValueChanged);
        }

        private IEnumerable<Point> GenerateNewSamples()
        {
            // For example, X1 2 and X2 8 with a configured range of 0 to 100 give the points (2,
            // 0) and (8, 100).
            var y1 = _primaryAxisY.ConfiguredMinimum;
            var x1 = _parameterSet.X1;
            var y2 = _primaryAxisY.ConfiguredMaximum;
            var x2 = _parameterSet.X2;

            return new List<Point>
            {
                new Point(x1, y1),
                new Point(x2, y2)
            };
        }

        private void Parameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            DataChanged?.Invoke(this, GenerateNewSamples());
        }

        private void PrimaryAxisY_RangeChanged(object sender, Arction.Wpf.Charting.Axes.RangeChangedEventArgs e)
        {
            DataChanged?.Invoke(this, GenerateNewSamples());
        }
    }
}
