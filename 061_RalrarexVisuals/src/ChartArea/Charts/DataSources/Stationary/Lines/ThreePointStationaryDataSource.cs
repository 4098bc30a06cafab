/*
 * Periodically reads a three-point graph parameter and turns it into a curve sampled at every
 * integer X from 0 to xMax. The curve is flat at yTop outside the outer points and dips through
 * yBottom at the middle point using monotone PCHIP interpolation. Each timer tick forces a
 * parameter update, builds the points and checks them against the Y bounds. It raises
 * `DataChanged` only for a valid curve and retries once on failure. The typed subclasses only map
 * the parameter's nullable low, middle and high points and optional bottom value to doubles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.Utils;
using MathNet.Numerics.Interpolation;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public abstract class ThreePointStationaryDataSource<T> : IStationaryDataSource, IHaveStartAndStoppableRefreshTrigger, IDisposable
{
    /// <summary>
    /// Interpolation X coordinates are rescaled to the range 0 to 100. The same constant is also
    /// used as the retry pause.
    /// </summary>
    private const int ScalingX = 100;
    private static readonly ILogger Logger = Common.Logging.Logger<ThreePointStationaryDataSource<T>>.Create();
    protected readonly IGraphParameter<T> _graphParameter;
    private readonly ITimer _refreshTrigger;
    private readonly int _xMax;

    private readonly int _yTop;

    private bool _isDisposed;

    private int _yBottom;

    protected ThreePointStationaryDataSource(IGraphParameter<T> graphParameter, int xMax, int yTop, int yBottom,
        ITimer dataChangedInvokeTrigger = null)
    {
        _graphParameter = graphParameter;
        _xMax = xMax;
        _yTop = yTop;
        _yBottom = yBottom;

        // Without an injected trigger, a new timer with interval 1000 is created. `Dispose`
        // disposes whichever trigger is held.
        _refreshTrigger = dataChangedInvokeTrigger ?? new Common.Utils.Timer(1000);
        _refreshTrigger.Elapsed += UpdateGraphVariables;
    }

    public void Dispose()
    {
        // The flag is set first so that a tick still running will not re-attach its handler in its
        // finally block.
        _isDisposed = true;

        _refreshTrigger.Stop();
        _refreshTrigger.Elapsed -= UpdateGraphVariables;
        _refreshTrigger.Dispose();
    }

    public void StartRefreshTrigger()
    {
        if (_isDisposed)
        {
            Logger.Debug("Tried to start trigger for disposed object.");
            return;
        }

        _refreshTrigger.Start();
    }

    public void StopRefreshTrigger()
    {
        if (_isDisposed)
        {
            Logger.Debug("Tried to stop trigger for disposed object.");
            return;
        }

        _refreshTrigger.Stop();
    }

    public event DataAddedHandler DataChanged;

    private void UpdateGraphVariables(object sender, Common.Utils.ElapsedEventArgs args)
    {
        // Detaching the handler for the duration of the tick stops later ticks from starting
        // another update on top of this one. The finally block re-attaches it unless the object
        // has been disposed.
        _refreshTrigger.Elapsed -= UpdateGraphVariables;
        try
        {
            _graphParameter.ForceUpdate();
            var commandResponse = Interpolate3Points().ToList();
            if (IsDataGraphValid(commandResponse))
            {
                DataChanged?.Invoke(this, commandResponse);
            }
            else
            {
                // The retry waits briefly, forces another read and rebuilds the points once. A
                // second failure is only logged.
                Thread.Sleep(ScalingX);
                Logger.Debug("Updating graph failed. Performing retry");
                
                _graphParameter.ForceUpdate();
                commandResponse = Interpolate3Points().ToList();
                if (IsDataGraphValid(commandResponse))
                {
                    DataChanged?.Invoke(this, commandResponse);
                }
                else
                {
                    Logger.Debug("Retry also failed for graph update");
                }
            }
        }
        catch (Exception exception)
        {
            // Exceptions are logged and swallowed, so the timer keeps ticking and the next tick
            // tries again.
            Logger.Debug($"Failed to read variables for graph parameter: {exception.Message}");
        }
        finally
        {
            if (!_isDisposed)
            {
                _refreshTrigger.Elapsed += UpdateGraphVariables;
            }
        }
    }

    private bool IsDataGraphValid(List<Point> points)
    {
        if (points.IsNullOrEmpty())
        {
            return false;
        }

        // A tolerance of 3 applies. With yTop 100 and yBottom 0, Y values from -3 to 103 pass.
        if (points.Any(point => point.Y < _yBottom - 3 || point.Y > _yTop + 3))
        {
            Logger.Debug(
                $"Calculated graph was at one point higher than the max value ({_yTop}) or lower than min value ({_yBottom}). "
                + $"Max y: {points.Max(point => point.Y)} "
                + $"Min y: {points.Min(point => point.Y)}");
            return false;
        }

        // At least one point must lie within 3 of yBottom, so a curve that never reaches the
        // bottom is rejected.
        if (!points.Any(point => Math.Abs(point.Y - _yBottom) < 3))
        {
            Logger.Debug(
                $"Exactly one point was expected to be at the y min value. Min y: {points.Min(point => point.Y)}");
            return false;
        }

        return true;
    }

    protected abstract (double pointXOne, double pointXTwo, double pointXThree) GetGraphPoints();

    protected abstract double? GetOptionalYBottom();

    private IEnumerable<Point> Interpolate3Points()
    {
        var (pointXOne, pointXTwo, pointXThree) = GetGraphPoints();

        var yBottom = GetOptionalYBottom();
        if (yBottom.HasValue)
        {
            // A supplied bottom replaces `_yBottom` for good. It is then used both by the spline
            // and by later validation.
            _yBottom = (int)yBottom.Value;
        }

        // Reversed outer points give an empty list, which `IsDataGraphValid` rejects.
        if (pointXOne > pointXThree)
        {
            return Enumerable.Empty<Point>();
        }

        var points = new List<Point>();
        // A zero-width span with the middle point to the right is mirrored. Low 40, high 40 and
        // middle 60 make high 60 + 20 = 80.
        if (pointXOne == pointXThree && pointXTwo > pointXOne)
        {
            pointXThree = pointXTwo + Math.Abs(pointXTwo - pointXOne);
        }

        // Example: with xMax 200, the points 50, 100 and 150 become 25, 50 and 75.
        var valueXOne = pointXOne / _xMax * ScalingX;
        var valueXTwo = pointXTwo / _xMax * ScalingX;
        var valueXThree = pointXThree / _xMax * ScalingX;

        CubicSpline pchip;
        // If all three points coincide, the spline has no distinct knots, so a flat line at yTop
        // is drawn instead.
        if (valueXOne.Equals(valueXTwo) && valueXTwo.Equals(valueXThree))
        {
            /* Draw straight line when all points are overlapped.
             * These points need to be the top points otherwise the new points could be outside the max height.
             */
            for (double i = 0; i <= _xMax; i++)
            {
                points.Add(new Point(i, _yTop));
            }

            return points;
        }

        pchip = CubicSpline.InterpolatePchip(
            new[] { valueXOne, valueXTwo, valueXThree },
            new double[] { _yTop, _yBottom, _yTop }
        );

        for (double i = 0; i <= _xMax; i++)
        {
            double y;
            // The comparison uses raw units because `i` runs over 0 to xMax. Samples at or beyond
            // the outer points stay at yTop.
            if (i <= pointXOne || i >= pointXThree)
            {
                y = _yTop;
            }
            else
            {
                // Each sample is scaled the same way as the knots. With xMax 200, i = 100
                // evaluates at 50, the middle knot, which gives yBottom.
                y = pchip.Interpolate(i / _xMax * ScalingX);
            }

            points.Add(new Point(i, y));
        }

        return points;
    }
}

public class ThreePointStationaryDataSourceLong : ThreePointStationaryDataSource<long?>
{
    public ThreePointStationaryDataSourceLong(IGraphParameter<long?> graphParameter, int xMax, int yTop, int yBottom,
        ITimer dataChangedInvokeTrigger = null) : base(graphParameter, xMax, yTop, yBottom, dataChangedInvokeTrigger)
    {
    }

    protected override (double pointXOne, double pointXTwo, double pointXThree) GetGraphPoints()
    {
        // A missing point becomes 0. If the high edge is also missing, the low point must then be
        // at most 0, or no curve is drawn.
        return (_graphParameter.LowEdgePoint ?? 0, _graphParameter.MiddlePoint ?? 0, _graphParameter.HighEdgePoint ?? 0);
    }

    protected override double? GetOptionalYBottom()
    {
        var yBottom = _graphParameter.YBottomValue;
        return yBottom.HasValue ? yBottom.Value : null;
    }
}

public class ThreePointStationaryDataSourceUlong : ThreePointStationaryDataSource<ulong?>
{
    public ThreePointStationaryDataSourceUlong(IGraphParameter<ulong?> graphParameter, int xMax, int yTop, int yBottom,
        ITimer dataChangedInvokeTrigger = null) : base(graphParameter, xMax, yTop, yBottom, dataChangedInvokeTrigger)
    {
    }

    protected override (double pointXOne, double pointXTwo, double pointXThree) GetGraphPoints()
    {
        // Each ulong point is converted to double before the shared interpolation.
        return ((double)(_graphParameter.LowEdgePoint ?? 0), (double)(_graphParameter.MiddlePoint ?? 0), (double)(_graphParameter.HighEdgePoint ?? 0));
    }

    protected override double? GetOptionalYBottom()
    {
        var yBottom = _graphParameter.YBottomValue;
        return yBottom.HasValue ? yBottom.Value : null;
    }
}
