/*
 * Scales a raw reading linearly onto the user range set by the injected lower and upper range
 * parameters. Their current values are read on every conversion, and ConvertBack returns its input
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;

public class Measurement2203VoltageConverter : IParameterBasedValueConverter<double>
{
    private UserLrvParameter _lrv;
    private UserUrvParameter _urv;
        
    /// <summary>
    /// Multiplies the raw value by 3.5, then maps 4000 to the lower range value and 20000 to the
    /// upper. With a range of 0 to 100, raw 4000 becomes 14000, and 100 / 16000 × (14000 − 4000)
    /// gives 62.5.
    /// </summary>
    public double Convert(double value)
    {
        var inMilliAmpere = value * 3.5;
        return (_urv.Value - _lrv.Value) / 16000.0 * (inMilliAmpere - 4000.0) + _lrv.Value;
    }

    public double ConvertBack(double value)
    {
        return value;
    }

    /// <summary>
    /// Must run before Convert, which reads both fields. First throws if either range parameter is
    /// missing from the set.
    /// </summary>
    public void InjectParameters(IEnumerable<IDeviceParameter> parameters)
    {
        _lrv = parameters.OfType<UserLrvParameter>().First();
        _urv = parameters.OfType<UserUrvParameter>().First();
    }

    public event System.EventHandler ConversionChanged;
}
