/*
 * Holds the settings that describe how to reach a device and run an update session, as a plain
 * mutable property bag with no checks on its values.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat
{
    public class Attributes
    {
        /// <summary>
        /// The leading @ lets the C# keyword interface be used as a field name.
        /// </summary>
        private Interface @interface;
        private int address;
        private int baudrate;
        private int bootloaderNodeId;
        private int timeout;
        private bool blockingErase;
        private SecurityLevel securityLevel;
        /// <summary>
        /// This is the only field given a non-default starting value. A new instance waits 50 ms,
        /// while the other numbers start at 0, the flag starts at false and the enums start at
        /// their zero value.
        /// </summary>
        private int sessionChangeDelayMs = 50;

        public Interface Interface
        {
            get => this.@interface;
            set => this.@interface = value;
        }

        public int Address
        {
            get => this.address;
            set => this.address = value;
        }

        public int Baudrate
        {
            get => this.baudrate;
            set => this.baudrate = value;
        }

        public int BootloaderNodeId
        {
            get => this.bootloaderNodeId;
            set => this.bootloaderNodeId = value;
        }

        public int Timeout
        {
            get => this.timeout;
            set => this.timeout = value;
        }

        public bool BlockingErase
        {
            get => this.blockingErase;
            set => this.blockingErase = value;
        }

        public SecurityLevel SecurityLevel
        {
            get => this.securityLevel;
            set => this.securityLevel = value;
        }

        public int SessionChangeDelayMs
        {
            get => this.sessionChangeDelayMs;
            set => this.sessionChangeDelayMs = value;
        }
    }
}
