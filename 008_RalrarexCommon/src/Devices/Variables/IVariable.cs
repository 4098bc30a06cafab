/*
 * Two enums: a device variable's sync state, and read or write actions.
 */
namespace Ralrarex.Common.Devices.Variables;

public enum VariableState
{
    Unknown,
    DefaultValue,
    SyncWithDevice,
    LocallyChanged,
    Error,
    NotSupported,
}

public enum VariableAction
{
    Read,
    Write,
}
