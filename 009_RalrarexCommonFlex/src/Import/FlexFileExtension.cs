/*
 * Extension methods on FlexDeviceDescription that build its data items through a factory and check
 * for a variable by name.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Import
{
    public static class FlexFileExtension
    {
        /// <summary>
        /// In the result, variables come before commands. A null description gives an empty list,
        /// and a null Variables or Commands list is skipped.
        /// </summary>
        public static IEnumerable<IDataItem> CreateDataItems(this FlexDeviceDescription deviceDescription, IDataItemFactory dataItemFactory)
        {
            var result = new List<IDataItem>();
            if (deviceDescription == null)
            {
                return result;
            }

            if( deviceDescription.Variables != null)
            { 
                result.AddRange(deviceDescription.Variables.Select(variable=>dataItemFactory.CreateDataItem(variable,deviceDescription)).ToList());
            }
            if (deviceDescription.Commands != null)
            {
                result.AddRange(deviceDescription.Commands.Select(dataItemFactory.CreateCommandItem));
            }

            return result;
        }

        public static bool ContainsVariable(this FlexDeviceDescription deviceDescription, string name)
        {
            // This is a case-sensitive ordinal match. Unlike CreateDataItems, it expects Variables
            // to be non-null.
            return deviceDescription.Variables.Any(variable => variable.Name.Equals(name));
        }
    }
}
