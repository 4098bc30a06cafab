/*
 * Declares the diagnostic service calls a firmware update makes against numbered targets:
 * switching between bootloader and application, reading the session, resetting, reading and
 * writing identifiers, exchanging seed and key, and erasing, downloading and verifying memory.
 * Connect and Disconnect take no target, and ChangeBaudrate takes several targets in one call.
 */
using Lorsavo.Sdl.SdlClientLibrary.Uds;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public interface IUpdateServices
    {
        void SwitchToBootLoader(int target);
        void SwitchToApplication(int target);
        DiagnosticSession ReadCurrentSession(int target);
        void EcuReset(int target);
        byte[] ReadIdentifier(int target, ushort id);
        void WriteIdentifier(int target, ushort id, byte[] value);
        void ChangeBaudrate(int[] targets, int baudrateInBitsPerSeconds);
        byte[] GetSeed(int target, byte securityLevel);
        void SendKey(int target, byte securityLevel, byte[] key);
        void EraseMemory(int target, byte selector, uint address, uint size, bool eraseIsBlocking = false);
        void VerifyMemory(int target);
        void DownloadMemory(int target, byte selector, uint address, byte[] data);
        void Connect();
        void Disconnect();
    }
}
