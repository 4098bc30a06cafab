/*
 * Carries the outcome of an update run; its reference properties stay null until something sets
 * them.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;

public class UpdateResult
{
    public bool Success { get; set; }
    public string ProductName { get; set; }
    public string Report { get; set; }
    public Exception Exception { get; set; }
}
