/*
 * Contract for an item holding a replaceable reference to the parameter that provides its number
 * format, typed INumberFormatProvidingParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveNumberFormatProvidingParameter
    {
        INumberFormatProvidingParameter NumberFormatProvidingParameter { get; set; }
    }
}
