/*
 * On every Pulse tick, refreshes a three-value graph parameter and turns it into a curve sampled
 * at each integer x from 0 to xMax. The curve is flat at the top y outside the two outer values.
 * Between them it follows a natural cubic spline that reaches the bottom y at the middle value.
 * Any exception while reading or interpolating is logged as a warning, and that tick raises no
 * event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.Utils;
using MathNet.Numerics.Interpolation;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary
{
    public class ThreePointStationaryDataSource : IStationaryDataSource, IHaveStartAndStoppableRefreshTrigger
    {
        /// <summary>
        /// Knot positions and sample positions are both mapped to 0..100 by value / xMax *
        /// ScalingX, so the spline is fitted and read in the same units.
        /// </summary>
        public const int ScalingX = 100;
        private readonly IGraphParameter _graphParameter;
        private readonly Pulse _refreshTrigger;
        private readonly int _xMax;
        private readonly int _yBottom;
        private readonly int _yTop;
        private static readonly ILogger Logger = Logger<ThreePointStationaryDataSource>.Create();

        public ThreePointStationaryDataSource(IGraphParameter graphParameter, int xMax, int yTop, int yBottom)
        {
            _graphParameter = graphParameter;
            _xMax = xMax;
            _yTop = yTop;
            _yBottom = yBottom;
            _refreshTrigger = new Pulse(1000, UpdateGraphVariables);
        }

        public event DataAddedHandler DataChanged;

        public void Dispose()
        {
            _refreshTrigger?.Dispose();
        }

        public void StartRefreshTrigger()
        {
            _refreshTrigger.Start();
        }

        public void StopRefreshTrigger()
        {
            _refreshTrigger.Stop();
        }

        private void UpdateGraphVariables()
        {
            try
            {
                // Refreshes Value before reading it, so each tick uses current device values.
                _graphParameter.ForceUpdate();

                // Value[0] is passed as low, Value[2] as mid and Value[1] as high.
                IEnumerable<Point> points = Interpolate3Points(_graphParameter.Value[0],
                                                               _graphParameter.Value[2],
                                                               _graphParameter.Value[1]);

                DataChanged?.Invoke(this, points);
            }
            catch (Exception exception)
            {
                Logger.Warning($"Failed to read variables for graph parameter: {exception.Message}");
            }
        }

        private IEnumerable<Point> Interpolate3Points(ulong? low, ulong? mid, ulong? high)
        {
            // A missing value counts as 0.
            if (!low.HasValue)
            {
                low = 0;
            }
            if (!mid.HasValue)
            {
                mid = 0;
            }
            if (!high.HasValue)
            {
                high = 0;
            }
            var points = new List<Point>();

            // When both outer values match and the middle is above them, high is placed as far
            // past mid as low is before it: low 20 and mid 30 give high 40.
            if (low == high && mid > low)
            {
                high = mid + mid - low;
            }
            double x1 = low.Value / (double) _xMax * ScalingX;
            double y1 = mid.Value / (double) _xMax * ScalingX;
            double x2 = high.Value / (double) _xMax * ScalingX;

            // Three knots with y values top, bottom, top shape a single dip or bump between low
            // and high.
            CubicSpline cs = CubicSpline.InterpolateNatural(new[]
                                                            {
                                                                x1,
                                                                y1,
                                                                x2
                                                            },
                                                            new double[]
                                                            {
                                                                _yTop,
                                                                _yBottom,
                                                                _yTop
                                                            });

            // Example with xMax 200: 201 points are made, and x 100, when between low and high, is
            // read from the spline at 50.
            for (double x = 0; x <= _xMax; x++)
            {
                // x is compared with the raw values, while the spline receives x mapped to 0..100.
                double y = x <= low || x >= high ? _yTop : cs.Interpolate(x / _xMax * ScalingX);
                points.Add(new Point(x, y));
            }
            return points;
        }
    }
}
