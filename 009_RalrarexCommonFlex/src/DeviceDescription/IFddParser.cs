/*
 * Reads FDD content from a file or a string into a FlexDeviceDescription, reads connection
 * descriptions from a file, and writes a description back to text.
 */
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using Ralrarex.Common.Flex.Devices;
using Newtonsoft.Json.Serialization;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    public interface IFddParser
    {
        IEnumerable<ConnectionDescription> ParseConnections(FileInfo file);
        FlexDeviceDescription ParseFile(FileInfo file);
        FlexDeviceDescription ParseText(string text);
        string Serialize(FlexDeviceDescription description);
    }
}
