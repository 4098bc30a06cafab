/*
 * A list of strings identified by a fixed GUID. PinningService fills it with the unique ids of
 * pinned items and stores it per IODD file.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using Ralrarex.Common.Configuration;

    [Guid("A39C6096-59CA-45CE-A70D-DF6CE9783161")]
    public class PinningConfiguration : List<string>, IConfigurationObject
    {
        public static string Location => "Common\\Pinning";
    }
}
