/*
 * Contract for an item holding a replaceable reference to the parameter that provides its unit,
 * typed IUnitProvidingParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveUnitProvidingParameter
    {
        IUnitProvidingParameter UnitProvidingParameter { get; set; }
    }
}
