/*
 * Status codes read as a signed value from the first reply data byte, where zero means success.
 */
namespace Ralrarex.Plugins.IoLinkMasters.SensControl;

internal enum ErrorCode
{
    NoError = 0,
    NoCommunicationPossible = -1,
    StateConflict = -2,
    ValueOutOfRange = -3,
    ChecksumError = -4,
    IsduTimeout = -5,
    NoService = -6,
    IsduNoSupported = -8,
    IsduError = -9
}
