namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
/// <remarks>Exists for common code reusability reasons. This gets used when we have multiple parameters that all have the same states
/// but it isn't clear which of the parameter are initially active. In that case the initial state is set to the status unknown as we
/// do not want two parameters to recognize themselves as active parameters by default. Instead, parameters recognize themselves as not
/// active by default and later when a parameter becomes active again that one switches the previously unknown state into "not active" again.
/// Currently used for teach parameters and for SSC parameters that we send to the device in a "group" because the code is the same there.</remarks>
public enum BasicParameterStates
{
    /// <summary>
    /// The only shared state, used as the initial state in a group so no member counts itself as
    /// active until one is set active.
    /// </summary>
    Unknown
}
