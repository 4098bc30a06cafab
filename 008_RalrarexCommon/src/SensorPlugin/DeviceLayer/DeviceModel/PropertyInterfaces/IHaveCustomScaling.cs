/*
 * Lets an implementer replace its default scaling with a supplied two-way conversion between the
 * raw and scaled types.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

public interface IHaveCustomScaling<TRaw, TScaled>
{
    void OverrideDefaultScaling(IDeviceParameterScaling<TRaw, TScaled> scaling);
}
