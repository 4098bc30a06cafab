/*
 * Variable value status; Unknown is the default, and local edits set LocallyChanged.
 */
namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public enum VariableState
    {
        Unknown,
        DefaultValue,
        SyncWithDevice,
        LocallyChanged,
        Error
    }
}
