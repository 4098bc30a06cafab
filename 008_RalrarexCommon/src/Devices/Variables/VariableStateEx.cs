namespace Ralrarex.Common.Devices.Variables;

/// <summary>
/// A variable is uninitialized while it holds no value from the device: never read (Unknown) or
/// only its description's default (DefaultValue).
/// </summary>
public static class VariableStateEx
{
    public static bool IsUninitialized(this VariableState state)
    {
        return state == VariableState.Unknown || state == VariableState.DefaultValue;
    }

    public static bool IsUninitialized(this ISensorVariable variable)
    {
        return variable.State.Type.IsUninitialized();
    }

    public static bool IsInitialized(this ISensorVariable variable)
    {
        return !variable.IsUninitialized();
    }
}
