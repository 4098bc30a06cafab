/*
 * Sub-function codes for dynamically defining a data identifier by identifier or by memory
 * address, or for clearing it.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.Uds;

public enum DynamicDefinedIdSubFunctions
{
    DefineByIdentifier = 0x01,
    DefineByMemoryAddress = 0x02,
    ClearDynamicallyDefinedDataIdentifier = 0x03
}
