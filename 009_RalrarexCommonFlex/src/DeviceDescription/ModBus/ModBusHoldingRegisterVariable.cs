using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralrarex.Common.Flex.DeviceDescription.ModBus
{
    /// <summary>
    /// A ModBus holding register (read 0x03, written 0x06); its sub code is the register address.
    /// </summary>
    public class ModBusHoldingRegisterVariable : FlexVariableBase, IModBusVariable
    {
        public const byte ReadHoldingRegistersFunctionCode = 0x03;

        public byte RegisterAddress { get; set; }
        public byte FunctionCode => ReadHoldingRegistersFunctionCode;
        public byte? SubFunctionCode => RegisterAddress;
        public byte? ExpectedResponseLength => null;
        public bool ResponseHasSubCode => false;
        public bool IsNetworkByteOrder => true;
        public byte? SpecificResponseByteIndex { get; set; }
    }
}
