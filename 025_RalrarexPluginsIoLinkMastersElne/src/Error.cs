/*
 * Maps result codes to names: negative values are failures on the master side, zero is success,
 * and positive values are non-fatal results.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Elnero
{
    /// <summary>
    /// Members cover the whole range from -16 to 4. Any int outside that range still casts to Error
    /// without an exception, but it matches no named member.
    /// </summary>
    public enum Error
    {
        // Errors on master side
        RETURN_FIRMWARE_NOT_COMPATIBLE = -16,
        RETURN_FUNCTION_CALLEDFROMCALLBACK = -15,
        RETURN_FUNCTION_DELAYED = -14,
        RETURN_FUNCTION_NOT_IMPLEMENTED = -13,
        RETURN_STATE_CONFLICT = -12,
        WRONG_COMMAND = -11,
        WRONG_PARAMETER = -10,
        WRONG_DEVICE = -9,
        NO_EVENT = -8,
        UNKNOWN_HANDLE = -7,
        UART_TIMEOUT = -6,
        CONNECTION_LOST = -5,
        OUT_OF_MEMORY = -4,
        DEVICE_TIMEOUT = -3,
        DEVICE_NOT_AVAILABLE = -2,
        INTERNAL_ERROR = -1,
        // No errors (warning)
        OK = 0,
        RESULT_STATE_CONFLICT = 1,
        RESULT_NOT_SUPPORTED = 2,
        RESULT_SERVICE_PENDING = 3,
        RESULT_WRONG_PARAMETER_STACK = 4,
    }
}
