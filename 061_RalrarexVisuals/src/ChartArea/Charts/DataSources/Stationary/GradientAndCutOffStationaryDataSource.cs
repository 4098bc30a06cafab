/*
 * Draws a straight line defined by two device points and clipped to two y levels. The parameter
 * set holds the six device parameters. The data source computes the line from their scaled values
 * and returns the two points where it meets the cutoff levels. It raises DataChanged once on
 * start, and again on every ValueChanged of any of the six parameters until stopped or disposed.
 */
using System.Collections.Generic;
using System.Windows;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using MoreLinq;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary
{
    public class GradientAndCutOffParameterSet
    {
        #region Properties

        public ILongParameter GradientParameter1OnX { get; set; }

        public ILongParameter GradientParameter2OnX { get; set; }

        public IFloatParameter GradientParameter1OnY { get; set; }

        public IFloatParameter GradientParameter2OnY { get; set; }

        public IFloatParameter CuttingParameterStart { get; set; }

        public IFloatParameter CuttingParameterStop { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a fresh list of the same six parameter objects on each call, so handlers added
        /// through one call are removed through a later one.
        /// </summary>
        public IEnumerable<IDeviceParameter> GetParameters()
        {
            return new List<IDeviceParameter>
            {
                GradientParameter1OnX,
                GradientParameter2OnX,
                GradientParameter1OnY,
                GradientParameter2OnY,
                CuttingParameterStart,
                CuttingParameterStop
            };
        }

        #endregion
    }

    public class GradientAndCutOffStationaryDataSource : IStationaryDataSource, IHaveStartAndStoppableRefreshTrigger
    {
        private readonly GradientAndCutOffParameterSet _parameterSet;

        public GradientAndCutOffStationaryDataSource(GradientAndCutOffParameterSet parameterSet)
        {
            _parameterSet = parameterSet;
        }

        public event DataAddedHandler DataChanged;

        public void StartRefreshTrigger()
        {
            DataChanged?.Invoke(this, GenerateNewSamples());
            // Subscribes after the first emit. Calling Start twice without Stop attaches the
            // handler twice and doubles each event.
            _parameterSet.GetParameters().ForEach(parameter => parameter.ValueChanged += Parameter_ValueChanged);
        }

        public void StopRefreshTrigger()
        {
            _parameterSet.GetParameters().ForEach(parameter => parameter.ValueChanged -= Parameter_ValueChanged);
        }

        public void Dispose()
        {
            _parameterSet.GetParameters().ForEach(parameter => parameter.ValueChanged -= Parameter_ValueChanged);
        }

        private IEnumerable<Point> GenerateNewSamples()
        {
            double x1Parameter = _parameterSet.GradientParameter1OnX.ScaledValue;
            double x2Parameter = _parameterSet.GradientParameter2OnX.ScaledValue;

            double y1Parameter = _parameterSet.GradientParameter1OnY.ScaledValue;
            double y2Parameter = _parameterSet.GradientParameter2OnY.ScaledValue;

            double yCutoffStart = _parameterSet.CuttingParameterStart.ScaledValue;
            double yCutoffStop = _parameterSet.CuttingParameterStop.ScaledValue;

            // Slope m = (y1 - y2) / (x1 - x2) and intercept b = y1 - m * x1. Example: points (0,0)
            // and (10,20) give m 2 and b 0.
            double yDiff = y1Parameter - y2Parameter;
            double xDiff = x1Parameter - x2Parameter;

            double linearFunctionMultiplier = yDiff / xDiff;
            double linearFunctionAddition = y1Parameter - linearFunctionMultiplier * x1Parameter;

            // Solves x = (y - b) / m at each cutoff level; with m 2 and b 0, cutoffs 4 and 10 give
            // (2,4) and (5,10). Equal x parameters make the slope a double division by zero, which
            // does not throw.
            var point1 = new Point((yCutoffStart - linearFunctionAddition) / linearFunctionMultiplier, yCutoffStart);
            var point2 = new Point((yCutoffStop - linearFunctionAddition) / linearFunctionMultiplier, yCutoffStop);

            // Orders the pair by x so the line runs left to right; if both x values are equal,
            // both entries are point2.
            Point firstPoint = point1.X < point2.X ? point1 : point2;
            Point secondPoint = point1.X > point2.X ? point1 : point2;

            return new List<Point>
            {
                firstPoint,
                secondPoint
            };
        }

        private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            DataChanged?.Invoke(this, GenerateNewSamples());
        }
    }
}
