/*
 * Defines a ConfigBus parent variable addressed by an index, which its ConfigBusSubVariable
 * children report as their own Index. The base turns its byte count into a bit length at eight
 * bits per byte.
 */
using Ralrarex.Common.Flex.Devices.ConfigBus.Instructions;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralrarex.Common.Flex.DeviceDescription.ConfigBus
{
    public class ConfigBusCompositeVariable : ConfigBusParentVariableBase, IFlexCompositeVariable
    {
        public ConfigBusCompositeVariable(
            string name, int index, Access access, DataType dataType, int byteCount, List<IFlexSubVariable> subVariables, ReadInstructions readInstructions = ReadInstructions.None,
            bool cyclicUpdate = false
        ) : base(
            name, dataType, access, byteCount, subVariables, cyclicUpdate)
        {
            Index = index;
            // A cyclic variable given no read instruction gets Measurement; e.g. cyclicUpdate true
            // with None yields Measurement, while any explicit instruction, or None without cyclic
            // update, is kept.
            if (cyclicUpdate && readInstructions == ReadInstructions.None)
            {
                ReadInstructions = ReadInstructions.Measurement;
                return;
            }
            ReadInstructions = readInstructions;
        }

        public int Index { get; }

        /// <summary>
        /// Left out of JSON when None, the zero value of the enum.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public ReadInstructions ReadInstructions { get; }
    }
}
