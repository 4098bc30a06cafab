/*
 * Direction of data flow, with NotValid as the zero default value.
 */
namespace Ralrarex.Common.Devices.CanOpen.Safety;

public enum InformationDirection
{
    NotValid,
    Transmit,
    Receive
}
