/*
 * Describes a bit field inside a ConfigBus parent variable, placed by bit length and bit offset.
 * It holds no index of its own and takes it from its parent.
 */
using System.Collections.Generic;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.ConfigBus
{
    public class ConfigBusSubVariable : FlexVariableBase, IFlexSubVariable
    {
        public ConfigBusSubVariable(
            string name, DataType type, Access access, int bitLength, int bitOffset,
            FlexNumericRange? range = null, List<SubstituteValue>? states = null, string? variableDescription = null,
            VariableVisibility visibility = VariableVisibility.Internal, Unit unit = Unit.None
            ) : base(
                name, type, access, bitLength, range, states, variableDescription, visibility: visibility, unit: unit)
        {
            BitOffset = bitOffset;
        }
        
        /// <summary>
        /// -1 while no parent is set or when the parent is not a ConfigBusCompositeVariable, e.g. a
        /// ConfigBusCombinedVariable.
        /// </summary>
        public int Index => ParentVariable is ConfigBusCompositeVariable composite ? composite.Index : -1;
        
        /// <summary>
        /// Set by the parent's constructor; null until a parent takes this sub-variable.
        /// </summary>
        public IFlexVariable ParentVariable { get; set; }
        
        public int BitOffset { get; set; }

    }
}
