/*
 * Chooses, by type argument alone, the IUnitProvidingParameter that supplies the unit for the
 * implementing object.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    public interface ICanSetUnitProvidingParameter
    {
        void SetUnitProvidingParameter<TUnitParameterType>() where TUnitParameterType : IUnitProvidingParameter;
}
}
