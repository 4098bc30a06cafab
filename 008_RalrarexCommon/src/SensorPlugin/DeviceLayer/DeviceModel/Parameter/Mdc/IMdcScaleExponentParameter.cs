/*
 * Long parameter for the Mdc scale exponent. It links to unit, factor, offset and range providers
 * and exposes its current factor as a float.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Mdc
{
    public interface IMdcScaleExponentParameter
        : ILongParameter, IHaveUnitProvidingParameter, IHaveFactorProvidingParameter, IHaveOffsetProvidingParameter, IHaveRangeProvidingParameter
{
    float ActualFactor { get; }
}
}
