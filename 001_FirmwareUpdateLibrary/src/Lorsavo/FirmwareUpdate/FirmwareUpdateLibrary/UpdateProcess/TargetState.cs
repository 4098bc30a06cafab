/*
 * States a target can be in: bootloader, application or unresponsive.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public enum TargetState
    {
        Bootloader,
        Application,
        Unresponsive,
    }
}
