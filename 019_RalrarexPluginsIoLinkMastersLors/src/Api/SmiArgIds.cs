/*
 * Holds the 16-bit arg block ids that open every SMI arg block; Smi and the Smi* builders write
 * them with BitConverter.GetBytes and the parsers read them back. Two values act as markers rather
 * than data blocks. Smi requests VoidArgId whenever it sends a write payload and expects it as the
 * reference in replies to most reads. CheckResponse treats a reply starting with JobErrorArgId as
 * an error carrying a code.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Api
{
    public class SmiArgIds
    {
        public const ushort MasterIdentArgId = 0x0001;

        public const ushort PdInArgId = 0x1001;
        public const ushort PdOutArgId = 0x1002;
        public const ushort PdInOutArgId = 0x1003;

        public const ushort PdInIqArgId = 0x1FFE;
        public const ushort PdOutIqArgId = 0x1FFF;


        //  Read/write access
        public const ushort OnRequestDataArgId = 0x3000;
        public const ushort OnRequestDataReadArgId = 0x3001;
        public const ushort DataStorageArgId = 0x7000;
        public const ushort PortPowerArgId = 0x7003;
        public const ushort PortConfigListArgId = 0x8000;
        public const ushort PortStatusArgId = 0x9000;

        // Events (push)
        public const ushort DeviceEventArgId = 0xA000;
        public const ushort PortEventArgId = 0xA001;

        /* Void */
        public const ushort VoidArgId = 0xFFF0;
        public const ushort JobErrorArgId = 0xFFFF;

        // Master information and control
        public const ushort AppFwInfo = 0xB000;
        public const ushort BtldFwInfo = 0xB001;
        public const ushort Subscribe = 0xB002;
        public const ushort HardwareInfo = 0xB003;

        public const ushort DeleteErrorBuffer = 0xBFF6;
        public const ushort ReadErrorBuffer = 0xBFF7;

        public const ushort DeactiveSmiInterface = 0xBFF8;
        public const ushort ActiveInterface = 0xBFFA;
        public const ushort EdskMode = 0xBFFB;
        public const ushort EdskInitSeq = 0xBFFC;
        public const ushort EdskWrite = 0xBFFD;

        public const ushort DfuMode = 0xBFFE;
        public const ushort RestartMaster = 0xBFFF;
    }
}
