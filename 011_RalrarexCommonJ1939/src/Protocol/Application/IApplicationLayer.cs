/*
 * Defines the request-style application operations: writing and reading memory by address and
 * requesting a PGN, each awaited as a Task, plus an event that reports received DTCs.
 */
using System;
using System.Threading.Tasks;

namespace Ralrarex.Common.J1939.Protocol.Application;

public interface IApplicationLayer : IDisposable
{
    event EventHandler<DtcReceivedEventArgs>? DtcReceived;

    Task WriteMemoryByAddress(uint memoryAddress, byte[] data, byte pointerType = 1, byte addressExtension = 0);

    Task<byte[]> ReadMemoryByAddress(uint memoryAddress, byte pointerType = 1, byte addressExtension = 0);

    Task<byte[]> RequestPgn(uint pgn);
}
