/*
 * Chooses, by type argument alone, the IOffsetProvidingParameter that supplies the offset for the
 * implementing object.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    public interface ICanSetOffsetProvidingParameter
{
    void SetOffsetProvidingParameter<TOffsetParameterType>() where TOffsetParameterType : IOffsetProvidingParameter;
}
}
