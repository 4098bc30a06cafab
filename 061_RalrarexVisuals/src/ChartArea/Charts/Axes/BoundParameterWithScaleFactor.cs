/*
 * Exposes a device parameter's current value multiplied by a fixed scale factor. The value is read
 * from the parameter on each access, and the parameter's change events are relayed with this
 * wrapper as the sender. The wrapper subscribes in its constructor and stays attached until
 * Dispose.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public class BoundParameterWithScaleFactor : IDisposable
{
    private readonly IDeviceParameter _parameter;
    private readonly float _scaleFactor;

    public BoundParameterWithScaleFactor(IDeviceParameter parameter, float scaleFactor)
    {
        _parameter = parameter;
        _scaleFactor = scaleFactor;

        _parameter.ValueChanged += Parameter_ValueChanged;
    }

    public event EventHandler<ValueChangedEventArgs<object>> ValueChanged;

    /// <summary>
    /// The float factor is widened to double before the multiplication.
    /// </summary>
    public double Value => GetParameterValue() * _scaleFactor;

    public void Dispose()
    {
        _parameter.ValueChanged -= Parameter_ValueChanged;
    }

    private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Passes the original event arguments through unchanged; only the sender is replaced.
        ValueChanged?.Invoke(this, e);
    }

    private double GetParameterValue()
    {
        // Long parameters are checked before float ones. Any other parameter type throws
        // InvalidCastException, and the message is just the field name.
        if (_parameter is ILongParameter longParameter)
        {
            return longParameter.Value;
        }

        if (_parameter is IFloatParameter floatParameter)
        {
            return floatParameter.Value;
        }

        throw new InvalidCastException(nameof(_parameter));
    }
}
