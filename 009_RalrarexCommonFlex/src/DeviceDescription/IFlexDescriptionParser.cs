/*
 * Parses one FDD file into a FlexDescription and a connections file into connection descriptions.
 */
using System.Collections.Generic;
using System.IO;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    public interface IFlexDescriptionParser
    {
        FlexDescription ParseDescription(FileInfo fddFile);
        IEnumerable<ConnectionDescription> ParseConnections(FileInfo getDeviceConnections);
    }
}
