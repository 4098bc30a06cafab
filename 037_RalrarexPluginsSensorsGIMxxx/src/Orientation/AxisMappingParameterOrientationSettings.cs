/*
 * Derives an orientation from an axis mapping parameter's value and forwards the parameter's
 * ValueChanged event as OrientationChanged. The parameter is fetched lazily through the supplied
 * delegate the first time Orientation is read, and only then is the handler attached. As a result,
 * OrientationChanged cannot fire before Orientation has been read once. Dispose detaches the
 * handler only if the parameter was ever fetched.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using System;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Orientation
{
    /// <summary>
    /// Provides the current orientation based on the value of the <see cref="AxisMappingParameter"/>.
    /// </summary>
    public class AxisMappingParameterOrientationSettings : IOrientationSettings
    {
        private readonly Func<AxisMappingParameter> _getParameterFunc;
        private AxisMappingParameter _parameter;
        public AxisMappingParameterOrientationSettings(Func<AxisMappingParameter> getParameterFunc)
        {
            _getParameterFunc = getParameterFunc;
        }

        public event EventHandler OrientationChanged;

        public Orientation Orientation => GetOrientationFromParameterValue();

        private AxisMappingParameter Parameter
        {
            get
            {
                if (_parameter is null)
                {
                    // While the delegate returns non-null, it runs only once. A null result makes
                    // the next line throw.
                    _parameter = _getParameterFunc.Invoke();
                    _parameter.ValueChanged += Parameter_ValueChanged;
                }

                return _parameter;
            }
        }

        public void Dispose()
        {
            if (_parameter != null)
            {
                _parameter.ValueChanged -= Parameter_ValueChanged;
            }
        }

        private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Raised on every value change, even one that leaves the mapped orientation the same.
            OrientationChanged?.Invoke(this, EventArgs.Empty);
        }
        private Orientation GetOrientationFromParameterValue()
        {
            // A value of 24 gives Vertical, 36 gives Horizontal, and every other value gives
            // Unknown.
            return Parameter.Value switch
            {
                24 => Orientation.Vertical,
                36 => Orientation.Horizontal,
                _ => Orientation.Unknown,
            };
        }
    }
}
