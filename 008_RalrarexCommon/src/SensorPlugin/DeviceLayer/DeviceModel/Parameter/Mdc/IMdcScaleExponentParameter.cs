using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Mdc
{
    /// <summary>
    /// Exponent-based scale parameter that can supply unit, factor, offset and limits to others.
    /// </summary>
    public interface IMdcScaleExponentParameter
        : ILongParameter, IHaveUnitProvidingParameter, IHaveFactorProvidingParameter, IHaveOffsetProvidingParameter, IHaveRangeProvidingParameter
{
    /// <summary>
    /// Factor derived from the current exponent.
    /// </summary>
    float ActualFactor { get; }
}
}
