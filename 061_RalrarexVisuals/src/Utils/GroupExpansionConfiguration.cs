/*
 * Persisted configuration object mapping string keys to boolean flags; its static Location
 * property reports "Common".
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Visuals.Utils
{
    [Guid("0D060034-071B-4F01-AB6C-D2DFF4BFC3AC")]
    public class GroupExpansionConfiguration : Dictionary<string, bool>, IConfigurationObject
    {
        public static string Location => "Common";
    }
}
