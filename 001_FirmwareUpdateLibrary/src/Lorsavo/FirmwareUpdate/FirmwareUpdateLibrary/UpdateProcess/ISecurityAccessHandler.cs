/*
 * Computes a security-access key from a seed and a security level.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public interface ISecurityAccessHandler
    {
        byte[] RequestKey(byte[] seed, byte level);
    }
}
