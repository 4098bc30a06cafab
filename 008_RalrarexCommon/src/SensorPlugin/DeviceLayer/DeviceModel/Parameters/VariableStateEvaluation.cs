using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

/// <summary>
/// The state of a value made of several parameters, such as a calculated parameter or a control
/// that shows more than one parameter.
/// </summary>
public static class VariableStateEvaluation
{
    /// <summary>
    /// Error when one of the parameters is in error, else in sync with the device (the rule a
    /// calculated parameter applies when it is given no rule of its own).
    /// </summary>
    public static VariableState Default(IEnumerable<IDeviceParameter> parameters)
    {
        return parameters.Any(parameter => parameter.VariableState == VariableState.Error)
            ? VariableState.Error
            : VariableState.SyncWithDevice;
    }
}
