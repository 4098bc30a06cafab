/*
 * Describes one file in an update: its path, how it is encrypted and the encryption vector as
 * text. The file's content is kept in memory but left out of YAML serialization.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat
{
    using YamlDotNet.Serialization;

    public class File
    {
        private string path;
        private EncryptionType encryptionType;
        private string enryptionVector;
        private byte[] data;

        public string Path
        {
            get => this.path;
            set => this.path = value;
        }

        public EncryptionType EncryptionType
        {
            get => this.encryptionType;
            set => this.encryptionType = value;
        }

        public string EncryptionVector
        {
            get => this.enryptionVector;
            set => this.enryptionVector = value;
        }

        /// <summary>
        /// YamlIgnore keeps the content out of the YAML that is read or written. After
        /// deserialization Data stays null until code sets it separately.
        /// </summary>
        [YamlIgnore]
        public byte[] Data
        {
            get => this.data;
            set => this.data = value;
        }
    }
}
