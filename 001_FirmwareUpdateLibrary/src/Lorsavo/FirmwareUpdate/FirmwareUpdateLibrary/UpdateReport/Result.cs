/*
 * Update report outcomes, declared from plain success through warning to error.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateReport
{
    public enum Result
    {
        Success,
        SuccessWithInfo,
        SuccessWithWarning,
        Warning,
        Error
    }
}
