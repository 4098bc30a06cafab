/*
 * Chooses, by type argument alone, the ILimiterProvidingParameter that supplies limits. The type
 * parameter is named for a range parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    public interface ICanSetLimiterProvidingParameter
    {
        void SetLimiterProvidingParameter<TRangeParameterType>() where TRangeParameterType : ILimiterProvidingParameter;
    }
}
