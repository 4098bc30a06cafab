/*
 * Contract for an item holding a replaceable reference to the parameter that provides its offset,
 * typed IOffsetProvidingParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveOffsetProvidingParameter
    {
        IOffsetProvidingParameter OffsetProvidingParameter { get; set; }
    }
}
