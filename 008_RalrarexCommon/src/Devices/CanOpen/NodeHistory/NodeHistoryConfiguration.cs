using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Common.Devices.CanOpen.NodeHistory;

/// <summary>
/// The nodes of the node history; the fixed GUID finds the saved history again.
/// </summary>
[Guid("12240C75-405E-40CA-9998-2784F1B3D3B8")]
public class NodeHistoryConfiguration : IConfigurationObject
{
    public static string Location => @"Connectivity";

    public List<NodeHistoryItem> Items { get; set; } = new();
}
