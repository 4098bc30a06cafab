/*
 * Draws a line between two device-defined points, optionally extended by flat segments to fixed
 * left and right x limits. TwoPointParameterSet wraps two long x parameters and two y parameters
 * that are either both long or both float. Its factors and limits are set afterwards as
 * properties. TwoPointStationaryDataSource emits the points once when started. It emits them again
 * on every ValueChanged of any of the four parameters until it is stopped or disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using MoreLinq;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary
{
    public class TwoPointParameterSet
    {
        private readonly ILongParameter _x1LongParameter;

        private readonly ILongParameter _x2LongParameter;

        private readonly IFloatParameter _y1FloatParameter;

        /// <summary>
        /// Only one of the long and float y pairs is set, chosen by the constructor used; the other
        /// pair stays null.
        /// </summary>
        private readonly ILongParameter _y1LongParameter;

        private readonly IFloatParameter _y2FloatParameter;

        private readonly ILongParameter _y2LongParameter;

        public TwoPointParameterSet(ILongParameter x1Parameter,
                                    ILongParameter x2Parameter,
                                    ILongParameter y1Parameter,
                                    ILongParameter y2Parameter)
        {
            _x1LongParameter = x1Parameter ?? throw new ArgumentNullException(nameof(x1Parameter));
            _x2LongParameter = x2Parameter ?? throw new ArgumentNullException(nameof(x2Parameter));
            _y1LongParameter = y1Parameter ?? throw new ArgumentNullException(nameof(y1Parameter));
            _y2LongParameter = y2Parameter ?? throw new ArgumentNullException(nameof(y2Parameter));
        }

        public TwoPointParameterSet(ILongParameter x1Parameter,
                                    ILongParameter x2Parameter,
                                    IFloatParameter y1Parameter,
                                    IFloatParameter y2Parameter)
        {
            _x1LongParameter = x1Parameter ?? throw new ArgumentNullException(nameof(x1Parameter));
            _x2LongParameter = x2Parameter ?? throw new ArgumentNullException(nameof(x2Parameter));
            _y1FloatParameter = y1Parameter ?? throw new ArgumentNullException(nameof(y1Parameter));
            _y2FloatParameter = y2Parameter ?? throw new ArgumentNullException(nameof(y2Parameter));
        }

        /// <summary>
        /// The data source applies these to X1, X2, Y1 and Y2, while MinX and MaxX are used as they
        /// stand.
        /// </summary>
        public double XFactor { get; set; } = 1;

        public double YFactor { get; set; } = 1;

        public float X1 => _x1LongParameter.Value;

        public float X2 => _x2LongParameter.Value;

        /// <summary>
        /// Uses the long parameter when the long constructor was used, and the float one otherwise.
        /// </summary>
        public float Y1 => _y1LongParameter?.Value ?? _y1FloatParameter.Value;

        public float Y2 => _y2LongParameter?.Value ?? _y2FloatParameter.Value;

        public double MinX { get; set; }

        public double MaxX { get; set; }

        public double MinY { get; set; }

        public double MaxY { get; set; }

        public IEnumerable<IDeviceParameter> GetParameters()
        {
            // Lists whichever y pair is set, so subscription covers exactly the four parameters in
            // use. Each call returns the same objects, so handlers added once can be removed
            // later.
            var parameters = new List<IDeviceParameter>
            {
                _x1LongParameter,
                _x2LongParameter,
                _y1LongParameter ?? (IDeviceParameter) _y1FloatParameter,
                _y2LongParameter ?? (IDeviceParameter) _y2FloatParameter
            };
            return parameters;
        }
    }

    public class TwoPointStationaryDataSource : IStationaryDataSource, IHaveStartAndStoppableRefreshTrigger
    {
        /// <summary>
        /// When true, only the two device points are sent; when false, flat edge points are added
        /// at MinX and MaxX.
        /// </summary>
        private readonly bool _cutEdgesOff;
        private readonly TwoPointParameterSet _parameterSet;

        public TwoPointStationaryDataSource(TwoPointParameterSet parameterSet, bool cutEdgesOff = false)
        {
            _parameterSet = parameterSet ?? throw new ArgumentNullException(nameof(parameterSet));
            _cutEdgesOff = cutEdgesOff;
        }

        public event DataAddedHandler DataChanged;

        public void StartRefreshTrigger()
        {
            DataChanged?.Invoke(this, GenerateNewSamples());
            // Subscribes after the first emit; a second Start without Stop attaches the handler
            // twice.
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
            double x1Parameter = _parameterSet.X1 * _parameterSet.XFactor;
            double y1Parameter = _parameterSet.Y1 * _parameterSet.YFactor;
            double x2Parameter = _parameterSet.X2 * _parameterSet.XFactor;
            double y2Parameter = _parameterSet.Y2 * _parameterSet.YFactor;
            var points = new List<Point>();
            // The left edge takes y1's value, so the line starts flat. Example: X1 10, Y1 5, X2
            // 20, Y2 15, XFactor 2, YFactor 1, MinX 0 and MaxX 100 give (0,5), (20,5), (40,15),
            // (100,15).
            if (!_cutEdgesOff)
                points.Add(new Point(_parameterSet.MinX, _parameterSet.Y1 * _parameterSet.YFactor));
            points.Add(new Point(x1Parameter, y1Parameter));
            points.Add(new Point(x2Parameter, y2Parameter));
            // The right edge repeats y2, keeping the line flat up to MaxX.
            if (!_cutEdgesOff)
                points.Add(new Point(_parameterSet.MaxX, _parameterSet.Y2 * _parameterSet.YFactor));
            return points;
        }

        private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            DataChanged?.Invoke(this, GenerateNewSamples());
        }
    }
}
