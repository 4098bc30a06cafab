/*
 * Adapter that can also power-cycle its target for durationMs milliseconds.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public interface IPowerCycle : IAdapter
    {
        void PowerCycle(int durationMs);
    }
}
