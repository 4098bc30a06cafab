/*
 * Maps raw error codes and failed calls to exception objects, which are returned rather than
 * thrown. Codes in the device range become IoLinkException with a readable text. A refused
 * authorization becomes UnauthorizedAccessException. Every other failure becomes
 * IoLinkMasterCommunicationException.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Devices.IoLink.ErrorHandling
{
    /// <summary>
    /// Turns the error codes and failures the master plugins meet into the exceptions the variables
    /// report. Codes 0x8000 to 0x80FF are IO-Link device ErrorTypes; any other code is the master's.
    /// </summary>
    public static class CommunicationErrorHandler
    {
        /// <summary>
        /// Texts for the known device ErrorTypes. A code in the device range that is missing here
        /// still counts as a device error, with a generic text.
        /// </summary>
        private static readonly Dictionary<int, string> DeviceErrors = new Dictionary<int, string>
        {
            { 0x8000, "Application error in the device" },
            { 0x8011, "Index not available" },
            { 0x8012, "Subindex not available" },
            { 0x8020, "Service temporarily not available" },
            { 0x8021, "Service temporarily not available, local control" },
            { 0x8022, "Service temporarily not available, device control" },
            { 0x8023, "Access denied" },
            { 0x8030, "Parameter value out of range" },
            { 0x8031, "Parameter value above limit" },
            { 0x8032, "Parameter value below limit" },
            { 0x8033, "Parameter length overrun" },
            { 0x8034, "Parameter length underrun" },
            { 0x8035, "Function not available" },
            { 0x8036, "Function temporarily not available" },
            { 0x8040, "Invalid parameter set" },
            { 0x8041, "Inconsistent parameter set" },
            { 0x8082, "Application not ready" },
        };

        public static Exception CreateException(int errorCode)
        {
            // The mask keeps bits 8 to 15. For example, 0x8023 & 0xFF00 = 0x8000 gives "Access
            // denied (0x8023)", and 0x8099 gives "Device error (0x8099)". A code such as 0x0102
            // falls through to "Master error 0x0102".
            if ((errorCode & 0xFF00) == 0x8000)
            {
                var text = DeviceErrors.TryGetValue(errorCode, out var name) ? name : "Device error";
                return new IoLinkException(errorCode, $"{text} (0x{errorCode:X4})");
            }

            return new IoLinkMasterCommunicationException(errorCode, $"Master error 0x{errorCode:X4}");
        }

        public static Exception CreateExceptionForMethod(string methodName, Exception exception)
        {
            // The caught exception stays as InnerException. Code keeps its default of 0 because
            // this constructor does not set it.
            return new IoLinkMasterCommunicationException($"{methodName} failed: {exception.Message}", exception);
        }

        public static Exception CreateExceptionForMethod(string methodName, string message)
        {
            // Passes code 0, the same Code the other overload leaves, so callers cannot tell the
            // two overloads apart by Code.
            return new IoLinkMasterCommunicationException(0, $"{methodName} failed: {message}");
        }

        /// <summary>
        /// The master refused the user's credentials for a write.
        /// </summary>
        public static Exception CreateHttpUnauthorizedException()
        {
            return new UnauthorizedAccessException("The master denied access: the user is not authorized.");
        }
    }
}
