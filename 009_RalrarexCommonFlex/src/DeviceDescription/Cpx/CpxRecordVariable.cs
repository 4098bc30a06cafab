/*
 * Groups Cpx sub-variables under one command id. Like the ConfigBus parent base, it becomes
 * customer-visible when any sub-variable is, and points each sub-variable's ParentVariable at
 * itself.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Utils;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.Cpx
{
    public class CpxRecordVariable : FlexVariableBase, ICpxRecordVariable
    {
        /// <summary>
        /// JSON builds it through this constructor, so parent links and visibility are set during
        /// deserialization; properties not taken here, such as Visibility, are set afterwards and
        /// can override them.
        /// </summary>
        [JsonConstructor]
        public CpxRecordVariable(List<IFlexSubVariable> subVariables)
        {
            SubVariables = subVariables;
            if (SubVariables.Any(x => x.Visibility == VariableVisibility.Customer))
            {
                Visibility = VariableVisibility.Customer;
            }
            AddParentToSubVariables();
        }

        public List<IFlexSubVariable> SubVariables { get; }
        public string CommandId { get; set; }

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
