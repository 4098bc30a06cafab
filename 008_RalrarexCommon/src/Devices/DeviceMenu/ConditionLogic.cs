namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// FulfilledWhenSignalIsActive is the zero value and therefore the default.
/// </summary>
public enum ConditionLogic
{
    /// <summary>
    /// Condition is fulfilled when referenced signal is set to true.
    /// </summary>
    FulfilledWhenSignalIsActive,

    /// <summary>
    /// Condition is fulfilled when referenced signal is set to false.
    /// </summary>
    FulfilledWhenSignalIsInactive
}
