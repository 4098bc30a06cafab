/*
 * Contract for an item holding a replaceable reference to the parameter that provides its factor,
 * typed IFactorProvidingParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveFactorProvidingParameter
    {
        IFactorProvidingParameter FactorProvidingParameter { get; set; }
    }
}
