/*
 * Lets a builder choose, by type argument alone, the IFactorProvidingParameter that supplies its
 * factor.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    public interface ICanSetFactorProvidingParameter
{
    void SetFactorProvidingParameter<TScaleFactorParameterType>() where TScaleFactorParameterType : IFactorProvidingParameter;
}
}
