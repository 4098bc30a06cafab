/*
 * Describes a ConfigBus variable held in a slot and sized in whole bytes; the constructor turns
 * the byte count into a bit length and ByteCount turns it back. The parameterless constructor is
 * the one JSON deserialization uses, filling properties through their setters.
 */
using Ralrarex.Common.Flex.Devices.ConfigBus.Instructions;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralrarex.Common.Flex.DeviceDescription.ConfigBus
{
    public class ConfigBusVariable : FlexVariableBase
    {
        [JsonConstructor]
        public ConfigBusVariable()
        {
        }

        public ConfigBusVariable(
            string name, DataType type, int slotIndex, Access access, ushort byteCount,
            ConfigBusAccessInformation? configBusAccessInformation = null,
            FlexNumericRange? range = null, List<SubstituteValue>? states = null, string? variableDescription = null,
            bool cyclicUpdate = false, VariableVisibility visibility = VariableVisibility.Internal
            ) : base(
                name, type, access, byteCount * 8, range, states, variableDescription, cyclicUpdate, visibility)
        {
            SlotIndex = slotIndex;
            // Without access information ReadInstructions stays None; the access inside that
            // object is not used, only the access parameter.
            if (configBusAccessInformation != null)
            {
                ReadInstructions = configBusAccessInformation.ReadInstruction;
            }
        }

        public int SlotIndex { get; set; }

        /// <summary>
        /// Integer division drops a partial byte: a bit length of 12 gives 1, and an unset
        /// BitLength gives 0.
        /// </summary>
        public ushort ByteCount => (ushort)(BitLength.GetValueOrDefault() / 8);

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public ReadInstructions ReadInstructions { get; set; }
    }
}
