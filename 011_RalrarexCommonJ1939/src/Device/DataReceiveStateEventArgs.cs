/*
 * Event data that carries one DataReceiveState value to handlers.
 */
using System;

namespace Ralrarex.Common.J1939.Device;
public class DataReceiveStateEventArgs(DataReceiveState dataReceiveState) : EventArgs
{
    public DataReceiveState DataReceiveState { get; } = dataReceiveState;
}
