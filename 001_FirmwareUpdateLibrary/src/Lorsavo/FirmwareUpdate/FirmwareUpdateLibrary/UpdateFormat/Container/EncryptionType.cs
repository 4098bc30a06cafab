/*
 * Container encryption choices: only AES-256-CBC, separate from UpdateFormat.EncryptionType.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat.Container
{
    public enum EncryptionType
    {
        AES256CBC,
    }
}
