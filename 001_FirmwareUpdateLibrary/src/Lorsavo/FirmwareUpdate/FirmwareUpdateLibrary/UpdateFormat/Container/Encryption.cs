/*
 * Encryption settings from the metadata; ContainerReader uses Key as a stored key's name and
 * decodes Iv from Base64.
 */
using System.Security;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat.Container;

public class Encryption
{
    public EncryptionType Type { get; set; }
    public string Key { get; set; }
    public string Iv { get; set; }
}
