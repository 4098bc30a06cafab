/*
 * Serves as the base for ConfigBus variables made of sub-variables: it turns the byte count into a
 * bit length (e.g. 2 bytes give 16 bits), keeps the sub-variable list, and points each
 * sub-variable's ParentVariable at itself.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Utils;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.ConfigBus
{
    public class ConfigBusParentVariableBase : FlexVariableBase
    {
        public ConfigBusParentVariableBase(
            string name, DataType type, Access access, int byteCount, List<IFlexSubVariable> subVariables, bool cyclicUpdate = false, Unit unit = Unit.None
            ) : base(
            name, type, access, 8 * byteCount, cyclicUpdate: cyclicUpdate, unit: unit)
        {
            SubVariables = subVariables;
            // One customer-visible sub-variable makes the whole parent customer-visible; otherwise
            // the visibility from the base stays.
            if (SubVariables.Any(x => x.Visibility == VariableVisibility.Customer))
            {
                Visibility = VariableVisibility.Customer;
            }
            // Runs after SubVariables is set; adding a sub-variable to a second parent overwrites
            // its ParentVariable, so it reports only the last one.
            AddParentToSubVariables();
        }

        /// <summary>
        /// Serialized after all other properties, so parent fields come before the nested list.
        /// </summary>
        [JsonProperty(Order = int.MaxValue)]
        public List<IFlexSubVariable> SubVariables { get; }

        private void AddParentToSubVariables()
        {
            foreach (var variableVariable in SubVariables)
            {
                SetParent(variableVariable);
            }
        }

        private void SetParent(IFlexVariable variable)
        {
            if (variable is IFlexSubVariable subVariable)
                subVariable.ParentVariable = this;
        }
    }
}
