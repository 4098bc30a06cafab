/*
 * Marks a DidUsage item as mandatory, optional or not used.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public enum DidUsage
    {
        Mandatory,
        Optional,
        NotUsed,
    }
}
