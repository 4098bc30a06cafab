/*
 * Contract for an item holding a settable converter for double values, typed
 * IParameterBasedValueConverter<double> from the namespace for parameter value-change handling.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveParameterBasedNumericConverter
    {
        IParameterBasedValueConverter<double> ParameterBasedValueConverter { get; set; }
    }
}
