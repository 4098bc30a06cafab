/*
 * Declares a two-way conversion between a raw value type and a scaled value type.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

public interface IDeviceParameterScaling<TRaw, TScaled>
{
    TScaled Scale(TRaw value);
    TRaw Unscale(TScaled value);
}
