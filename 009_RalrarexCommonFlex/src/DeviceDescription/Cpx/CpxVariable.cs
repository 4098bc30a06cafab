/*
 * Defines a standalone Cpx variable keyed by a command id string. The full constructor always
 * makes it customer-visible, while the parameterless one lets JSON fill every property.
 */
using System.Collections.Immutable;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.Cpx
{
    public class CpxVariable : FlexVariableBase, ICpxVariable
    {
        [JsonConstructor]
        public CpxVariable()
        {
        }

        /// <summary>
        /// bitLength is passed on as given, so it may stay null.
        /// </summary>
        public CpxVariable(string name, string command, DataType dataType, Access access, int? bitLength = null, string? variableDescription = null)
            : base(name, dataType, access,bitLength, visibility: VariableVisibility.Customer, variableDescription: variableDescription)
        {
            CommandId = command;
        }

        public string CommandId { get; set; }
    }
}
