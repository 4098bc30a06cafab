/*
 * Reads the names of the processors and graphics adapters through WMI queries that share Query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Ralrarex.Ui.Configuration;

/// <summary>
/// The machine's processors and graphics adapters, as Windows reports them (WMI).
/// </summary>
public static class Env
{
    public static IEnumerable<string> GetCpuInfos()
    {
        return Query("SELECT Name FROM Win32_Processor", "Name");
    }

    public static string GetGpuInfo()
    {
        return string.Join(", ", Query("SELECT Name FROM Win32_VideoController", "Name"));
    }

    private static List<string> Query(string query, string property)
    {
        using var searcher = new ManagementObjectSearcher(query);
        // ToList reads the results before the searcher is disposed; an object without the property
        // gives a null entry.
        return searcher.Get().Cast<ManagementBaseObject>().Select(o => o[property]?.ToString()).ToList();
    }
}
