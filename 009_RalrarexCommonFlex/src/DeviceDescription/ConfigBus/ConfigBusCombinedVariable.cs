/*
 * Builds a ConfigBus parent variable from sub-variables with a byte count of 0, so its bit length
 * is 0 and cyclic update is off; only name, type, access and unit are passed on.
 */
using System.Collections.Generic;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Flex.DeviceDescription.ConfigBus
{
    public class ConfigBusCombinedVariable : ConfigBusParentVariableBase, IFlexCombinedVariable
    {
        public ConfigBusCombinedVariable(
            string name, DataType type, Access access, List<IFlexSubVariable> subVariables, Unit unit = Unit.None
            ) : base(
            name, type, access, 0, subVariables, false, unit)
        {

        }
    }
}
