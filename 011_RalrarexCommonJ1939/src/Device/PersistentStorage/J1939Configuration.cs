/*
 * Configuration object kept under the "Connectivity" location, holding a single byte service tool
 * address and marked with a fixed Guid.
 */
using System;
using System.Runtime.InteropServices;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Common.J1939.Device.PersistentStorage
{
    [Guid("C8F14D02-4A2D-4FFA-BB31-785C15A1799D")]
    public class J1939Configuration : IConfigurationObject
    {
        public static string Location => "Connectivity";

        public byte ServiceToolAddress { get; set; }
    }
}
