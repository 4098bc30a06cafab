/*
 * Kind of CANopen description file: an EDS or a DCF.
 */
namespace Ralrarex.Common.Import.CanOpen;

public enum DeviceDescriptionType
{
    Eds,
    Dcf
}
