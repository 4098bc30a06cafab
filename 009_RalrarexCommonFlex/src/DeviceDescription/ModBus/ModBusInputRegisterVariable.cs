using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.ModBus
{
    /// <summary>
    /// A ModBus input register (read 0x04, read-only); its sub code is the register address.
    /// </summary>
    public class ModBusInputRegisterVariable : FlexVariableBase, IModBusVariable
    {
        public const byte ReadInputRegistersFunctionCode = 0x04;

        public byte RegisterAddress { get; set; }
        public byte FunctionCode => ReadInputRegistersFunctionCode;
        public byte? SubFunctionCode => RegisterAddress;
        public byte? ExpectedResponseLength => null;
        public bool ResponseHasSubCode => false;
        public bool IsNetworkByteOrder => true;
        public byte? SpecificResponseByteIndex { get; set; }
    }
}
