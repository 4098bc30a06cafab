/*
 * Extends a CAN frame with its CANopen function type and node ID.
 */
namespace Ralrarex.Common.Devices.Can;

public interface ICanOpenFrame : ICanFrame
{
    FunctionType Function { get; }

    uint NodeId { get; }
}
