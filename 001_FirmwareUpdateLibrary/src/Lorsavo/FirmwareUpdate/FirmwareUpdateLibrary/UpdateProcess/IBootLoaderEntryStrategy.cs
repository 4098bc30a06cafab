/*
 * Strategy contract for putting a target into its bootloader, without parameters.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public interface IBootLoaderEntryStrategy
    {
        void EnterBootLoader();
    }
}
