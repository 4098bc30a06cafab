/*
 * Stores UI layout state under the Common location: the start screen module name, the side bar
 * collapsed state per key, and whether the module bar is collapsed.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Visuals.Utils;

[Guid("0609BAB1-CD6D-467D-8F97-9D187814B9EB")]
public class VisualElementsStateConfiguration : IConfigurationObject
{
    /// <summary>
    /// Constant start module name, offered alongside StartScreenModuleName, which has no default
    /// set here.
    /// </summary>
    public const string DefaultStartScreenModuleName = "CONNECTIVITY";
    public static string Location => "Common";
    public string StartScreenModuleName { get; set; }
    public Dictionary<string, SideBarCollapsedConfigurationData> SideBarCollapsedStates { get; set; }
    public bool ModuleBarCollapsedState { get; set; }
}
