/*
 * Configuration object whose static Location is "Connectivity" and whose fixed Guid identifies it,
 * holding a string-keyed dictionary of ConnectionHistoryItem entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.Services.ConnectionHistory;

[Guid("1B4E9A6F-D975-4DE7-AA1E-EB8DFA21B6B5")]
public class ConnectionHistoryConfiguration : IConfigurationObject
{
    public static string Location => @"Connectivity";

    /// <summary>
    /// Starts as an empty dictionary, so it is non-null unless a caller assigns null.
    /// </summary>
    public Dictionary<string, ConnectionHistoryItem> Items { get; set; } = new ();
}
