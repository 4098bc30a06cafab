using Ralrarex.Common.Flex.Devices.FlexCom.Instructions;
using Ralrarex.Common.Import.DataItem;

namespace Ralrarex.Common.Flex.DeviceDescription.FlexCom
{
    /// <summary>
    /// Access rights of a FlexCom value with the instructions that read and write it and the size
    /// of its register.
    /// </summary>
    public class FlexComAccessInformation
    {
        public FlexComAccessInformation(Access access, ReadInstructions readInstruction,
            WriteInstructions writeInstruction, RegisterSize registerSize)
        {
            Access = access;
            ReadInstruction = readInstruction;
            WriteInstruction = writeInstruction;
            RegisterSize = registerSize;
        }

        public Access Access { get; }
        public ReadInstructions ReadInstruction { get; }
        public WriteInstructions WriteInstruction { get; }
        public RegisterSize RegisterSize { get; }
    }
}
