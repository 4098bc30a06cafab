/*
 * Persisted list of per-tree expansion states; its static Location property reports "Common".
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Visuals.Utils
{
    [Guid("5ADDFE08-7D41-4F89-9205-0220D59246AC")]
    public class TreeViewExpansionConfiguration : List<TreeViewExpansionState>, IConfigurationObject
    {
        public static string Location => "Common";
    }
}
