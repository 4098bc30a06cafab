/*
 * A configuration object holding a mutable map of mode strings and a static location name.
 */
using Ralrarex.Common.Configuration;
using System.Runtime.InteropServices;

namespace Ralrarex.Common.IoLink.Configuration
{
    [Guid("F8745899-ED4E-4EF4-864A-BB43E790D68C")]
    public class PortsConfiguration : IConfigurationObject
    {
        public static string Location => "Connectivity";

        public Dictionary<string, string> Modes { get; } = new Dictionary<string, string>();
    }
}
