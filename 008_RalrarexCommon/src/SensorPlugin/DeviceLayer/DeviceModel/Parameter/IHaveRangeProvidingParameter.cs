/*
 * Holds the ILimiterProvidingParameter instance that supplies limits to the implementing
 * parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    public interface IHaveRangeProvidingParameter
{
    ILimiterProvidingParameter LimiterProvidingParameter { get; set; }
}
}
