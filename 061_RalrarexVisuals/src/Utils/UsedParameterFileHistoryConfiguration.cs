/*
 * Configuration object mapping string keys to lists of parameter file history items, stored under
 * the Common location.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Visuals.Utils;

[Guid("480298D5-4D72-4DD3-A1A3-08AC7D3CAD05")]
public class UsedParameterFileHistoryConfiguration : Dictionary<string, List<ParameterConfigHistoryItem>>,
    IConfigurationObject
{
    public static string Location => "Common";
}
