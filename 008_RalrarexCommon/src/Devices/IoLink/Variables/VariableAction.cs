/*
 * Distinguishes reading from writing; Read is the zero default.
 */
namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public enum VariableAction
    {
        Read,
        Write
    }
}
