/*
 * Declares the configuration object stored under "IoLinkMasters", whose only setting is Port with
 * a default of 8889.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Plugins.IoLinkMasters.Elnero;

[Guid("E7F5DBAD-8318-4D4F-B314-823DC41F4985")]
public class ServerConfiguration : IConfigurationObject
{
    public static string Location => "IoLinkMasters";

    [DefaultValue(8889)] public int Port { get; set; }
}
