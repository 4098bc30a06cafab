namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

/// <summary>
/// Value converter whose rule depends on other parameters of the device model; they are handed in
/// through InjectParameters before the first conversion.
/// </summary>
public interface IParameterBasedValueConverter<T> : IValueConverter<T>, INeedParameters
{
}
