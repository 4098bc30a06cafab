/*
 * Holds the list of per-chart settings that is stored through the configuration service, with a
 * fixed "Charts" location.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Visuals.ChartArea.Configuration;

[Guid("5EE43FA9-3D72-45EB-B59B-CB42AC074E41")]
public class ChartConfiguration : IConfigurationObject
{
    public static string Location => "Charts";
    public List<ChartSetting> Settings { get; set; } = new();
}
