/*
 * Life states of an SRDO; the zero default is Inactive.
 */
namespace Ralrarex.Common.Devices.CanOpen.Safety;

public enum SrdoState
{
    Inactive,
    Active,
    Error
}
