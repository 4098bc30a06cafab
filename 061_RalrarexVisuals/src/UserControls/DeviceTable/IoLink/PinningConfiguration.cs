/*
 * Holds pinned item ids as a list-based configuration object, stored under the Common\Pinning
 * location.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink;

[Guid("A39C6096-59CA-45CE-A70D-DF6CE9783161")]
public class PinningConfiguration : List<string>, IConfigurationObject
{
    public static string Location => @"Common\Pinning";
}
