/*
 * Holds the IOffsetProvidingParameter instance, the counterpart of choosing that parameter by type
 * through ICanSetOffsetProvidingParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    public interface IHaveOffsetProvidingParameter
    {
        IOffsetProvidingParameter OffsetProvidingParameter { get; set; }
}
}
