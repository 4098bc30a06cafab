/*
 * Converts a raw current reading by multiplying by 3.5 and dividing by 1000, so 4000 gives 14.
 * ConvertBack returns its input unchanged, and InjectParameters uses none of the parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    public class Measurement2203CurrentConverter : IParameterBasedValueConverter<double>
    {
        public event EventHandler ConversionChanged;

        public double Convert(double value)
        {
            return value * 3.5 / 1000;
        }

        public double ConvertBack(double value)
        {
            return value;
        }

        public void InjectParameters(IEnumerable<IDeviceParameter> parameters)
        {
        }
    }
}
