using System;

namespace Ralrarex.Common.Flex.Protocol.DataLink.ModBus;

/// <summary>
/// The device answered a request with a ModBus exception response (function code | 0x80 and an
/// exception code, e.g. 0x02 for an address it does not hold, 0x03 for a value it refuses).
/// </summary>
public class ModBusException : Exception
{
    public ModBusException(byte functionCode, byte exceptionCode)
        : base($"ModBus exception {exceptionCode:X2} for function {functionCode:X2}.")
    {
        FunctionCode = functionCode;
        ExceptionCode = exceptionCode;
    }

    public byte FunctionCode { get; }
    public byte ExceptionCode { get; }
}
