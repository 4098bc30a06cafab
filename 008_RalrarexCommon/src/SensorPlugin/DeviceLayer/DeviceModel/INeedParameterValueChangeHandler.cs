/*
 * Receives a parameter value change handler through a setter, the same way
 * INeedNotificationService receives its service.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

public interface INeedParameterValueChangeHandler
{
    void SetValueChangeHandler(IParameterValueChangeHandler valueChangeHandler);
}
