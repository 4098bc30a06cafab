/*
 * Draws a line through two points set by device parameters: one at (max x + offset, max y) and its
 * mirror at (-max x + offset, -max y). The source raises DataChanged once on start, and again on
 * every ValueChanged of any of the three parameters until stopped or disposed.
 */
using System.Collections.Generic;
using System.Windows;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using MoreLinq;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary
{
    public class MaxXyValueAndOffsetParameterSet
    {
        #region Properties

        public ILongParameter MaxValueParameterOnY { get; set; }

        public IFloatParameter MaxValueParameterOnX { get; set; }

        public IFloatParameter OffsetParameterOnX { get; set; }

        #endregion

        /// <summary>
        /// Builds a new list on each call but with the same parameter objects, so subscribing and
        /// unsubscribing through separate calls match up.
        /// </summary>
        public IEnumerable<IDeviceParameter> GetParameters()
        {
            return new List<IDeviceParameter>
            {
                MaxValueParameterOnY,
                MaxValueParameterOnX,
                OffsetParameterOnX
            };
        }
    }

    public class MaxXyValueAndOffsetStationaryDataSource : IStationaryDataSource, IHaveStartAndStoppableRefreshTrigger
    {
        private readonly MaxXyValueAndOffsetParameterSet _parameterSet;

        public MaxXyValueAndOffsetStationaryDataSource(MaxXyValueAndOffsetParameterSet parameterSet)
        {
            _parameterSet = parameterSet;
        }

        public event DataAddedHandler DataChanged;

        public void StartRefreshTrigger()
        {
            DataChanged?.Invoke(this, GenerateNewSamples());
            // Subscribes after the first emit; a second Start without Stop would attach the
            // handler twice.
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
            double maxYValue = _parameterSet.MaxValueParameterOnY.ScaledValue;
            double maxXValue = _parameterSet.MaxValueParameterOnX.ScaledValue;

            double xOffSet = _parameterSet.OffsetParameterOnX.ScaledValue;

            // Example: max x 5, max y 100 and offset 2 give (7,100) and (-3,-100). The offset
            // moves the line along x only.
            var point1 = new Point(maxXValue + xOffSet, maxYValue);
            var point2 = new Point(-maxXValue + xOffSet, -maxYValue);

            // The mirrored point goes first, which orders the points left to right when max x is
            // positive.
            return new List<Point>
            {
                point2,
                point1
            };
        }

        private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            DataChanged?.Invoke(this, GenerateNewSamples());
        }
    }
}
