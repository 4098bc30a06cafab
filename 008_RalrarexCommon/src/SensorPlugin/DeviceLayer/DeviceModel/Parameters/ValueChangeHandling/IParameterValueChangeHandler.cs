using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

/// <summary>
/// Implementations define how to handle a changed device parameter value.
/// </summary>
public interface IParameterValueChangeHandler
{
    /// <summary>
    /// Called with the parameter and the exact variable whose value changed, since one parameter
    /// can own several variables.
    /// </summary>
    void HandleChangedValue(IDeviceParameter parameter, ISensorVariable variable);
}
