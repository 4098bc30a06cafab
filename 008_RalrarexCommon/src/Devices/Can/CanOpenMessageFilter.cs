using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Lets through the data frames of one CANopen function, by the identifiers of the predefined
/// connection set (CiA 301): function code in bits 7 to 10, node ID in bits 0 to 6.
/// </summary>
public class CanOpenMessageFilter : IFilter<CanFrame>
{
    private readonly FunctionType _function;

    public CanOpenMessageFilter(FunctionType function)
    {
        _function = function;
    }

    public bool Evaluate(CanFrame value) => value.MessageType == MessageType.Data && !value.ExtendedCanFrame && GetFunction(value.Id) == _function;

    private static FunctionType GetFunction(uint id)
    {
        var nodeId = id & 0x7F;
        return (id >> 7) switch
        {
            0 when id == 0 => FunctionType.Nmt,
            1 => nodeId == 0 ? FunctionType.Sync : FunctionType.Emcy,
            2 when nodeId == 0 => FunctionType.Time,
            3 => FunctionType.TPdo1,
            4 => FunctionType.RPdo1,
            5 => FunctionType.TPdo2,
            6 => FunctionType.RPdo2,
            7 => FunctionType.TPdo3,
            8 => FunctionType.RPdo3,
            9 => FunctionType.TPdo4,
            10 => FunctionType.RPdo4,
            11 => FunctionType.TSdo,
            12 => FunctionType.RSdo,
            14 => FunctionType.Heartbeat,
            15 when id is 0x7E4 or 0x7E5 => FunctionType.Lss,
            _ => FunctionType.Undefined
        };
    }
}
