namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    /// <summary>
    /// For devices already in the bootloader; entering is a no-op and never fails.
    /// </summary>
    public class NullBootLoaderEntryStrategy : IBootLoaderEntryStrategy
    {
        /// <summary>
        /// Does nothing because we assume that we are already in the bootloader.
        /// </summary>
        public void EnterBootLoader()
        {
            //Do nothing because we are already in the bootloader
        }
    }
}
