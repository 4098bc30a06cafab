namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public interface IPowerCycle
    {
        /// <summary>
        /// Duration is in milliseconds.
        /// </summary>
        void PowerCycle(int durationMs);
    }
}
