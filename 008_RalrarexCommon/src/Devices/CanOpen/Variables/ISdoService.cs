/*
 * Reads and writes object dictionary entries by index and subindex as raw bytes, in blocking and
 * task-based forms, and signals finished transfers through an event.
 */
using System;
using System.Threading.Tasks;

namespace Ralrarex.Common.Devices.CanOpen.Variables;

public interface ISdoService
{
    event EventHandler<SdoTransferFinishedEventArgs> SdoTransferFinished; 
    byte[] ReadIndex(int index, int subIndex);
    void WriteIndex(int index, int subIndex, byte[] value);
    Task<byte[]> ReadIndexAsync(int index, int subIndex);
    Task WriteIndexAsync(int index, int subIndex, byte[] value);
}
