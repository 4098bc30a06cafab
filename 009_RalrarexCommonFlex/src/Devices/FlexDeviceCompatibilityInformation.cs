/*
 * Pairs a compatibility id with the values of identity variables as read at construction.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Utils;

namespace Ralrarex.Common.Flex.Devices;

public class FlexDeviceCompatibilityInformation
{
    public FlexDeviceCompatibilityInformation()
    {
    }
    
    public FlexDeviceCompatibilityInformation(
        string compatibilityId, List<ISensorVariable> identityVariables)
    {
        CompatibilityId = compatibilityId;
        // Each value is read once through GetValue here, so later changes to the variables are not
        // reflected. A null list throws ArgumentNullException from Select.
        IdentityVariables = identityVariables.Select((ISensorVariable x)
                => new FlexIdentityVariableValuePair(x.Id, x.GetValue()))
            .ToArray();
    }
    
    public string CompatibilityId { get; set; }
    public FlexIdentityVariableValuePair[] IdentityVariables { get; set; }
}
