/*
 * Defines a FlexCom variable located by address space and address. The full constructor copies
 * access, read and write instructions and register size out of a FlexComAccessInformation.
 * BitOffset and Endianness are left at their defaults there and change only through their setters
 * or JSON.
 */
using System.Collections.Generic;
using Ralrarex.Common.Flex.Devices.FlexCom.Instructions;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.FlexCom
{
    public class FlexComVariable : FlexVariableBase, IFlexComAddressVariable
    {
        [JsonConstructor]
        public FlexComVariable()
        {
        }

        public FlexComVariable(string name, DataType type, int bitLength, int addressSpace, int address,
            FlexComAccessInformation accessInformation, FlexNumericRange? range = null, List<SubstituteValue>? states = null,
            string? variableDescription = null, bool cyclicUpdate = false, VariableVisibility visibility = VariableVisibility.Internal,
            Unit unit = Unit.None)
            : base(name, type, accessInformation.Access, bitLength, range, states, variableDescription, cyclicUpdate, visibility, unit)
        {
            AddressSpace = addressSpace;
            Address = address;
            WriteInstructionType = accessInformation.WriteInstruction;
            ReadInstructionType = accessInformation.ReadInstruction;
            RegisterSize = accessInformation.RegisterSize;
        }

        /// <summary>
        /// Nullable; the full constructor leaves it null.
        /// </summary>
        public int? BitOffset { get; set; }
        public int AddressSpace { get; set; }
        public int Address { get; set; }
        public ReadInstructions ReadInstructionType { get; set; }
        public WriteInstructions WriteInstructionType { get; set; }
        public Endianness Endianness { get; set; }
        public RegisterSize RegisterSize { get; set; }
    }
}
