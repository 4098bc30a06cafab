using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.ModBus
{
    /// <summary>
    /// A ModBus value read and written through its own function code (and sub code).
    /// </summary>
    public class ModBusVariable : FlexVariableBase, IModBusVariable
    {
        public byte FunctionCode { get; set; }
        public byte? SubFunctionCode { get; set; }
        public byte? ExpectedResponseLength { get; set; }
        public bool ResponseHasSubCode { get; set; }
        public bool IsNetworkByteOrder { get; set; } = true;
        public byte? SpecificResponseByteIndex { get; set; }
    }
}
