namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    /// <summary>
    /// The properties that turn a raw numeric value into the value shown: unit, factor, offset,
    /// number format and limiter.
    /// </summary>
    public interface IHaveNumericParameterProperties : IHaveUnit, IHaveFactor, IHaveOffset, IHaveNumberFormat, IHaveLimiter
    {
    }
}
