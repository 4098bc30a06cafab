/*
 * Address modes, taken from the top two bits of a K-Line format byte.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.KLine;

internal enum AddressMode
{
    NoAddressInformation = 0,
    PhysicalAddressingExtended = 1,
    PhysicalAddressing = 2,
    FunctionalAddressing = 3
}
