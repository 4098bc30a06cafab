/*
 * Lists 16-bit error codes as constants: a no-error and communication-error pair, and a 0x4000
 * range of single-shot event errors. They are plain ushort values, so they compare directly with a
 * ushort code such as SmiException.ErrorCode.
 */
namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiError
    {
        //Specific errors
        public const ushort NoError = 0x0000;
        public const ushort CommunicationError = 0x1000;

        //Single shot event errors
        public const ushort ArgblockNotSupported = 0x4001;
        public const ushort ArgblockInconsistent = 0x4002;
        public const ushort DeviceNotAccessible = 0x4003;
        public const ushort ServiceNotSupported = 0x4004;
        public const ushort DeviceNotInOperate = 0x4005;
        public const ushort MemoryOverrun = 0x4006;
        public const ushort PortNumInvalid = 0x4011;
        public const ushort ArgblockLengthInvalid = 0x4034;
        public const ushort ServiceTempUnavailable = 0x4036;
    }
}
