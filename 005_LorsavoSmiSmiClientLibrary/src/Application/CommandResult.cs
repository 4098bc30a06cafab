/*
 * Two result holders of the same shape, each a success flag plus a raw byte payload.
 */
namespace Lorsavo.Smi.SmiClientLibrary.Application;

public class CommandResult
{
    public bool Success { get; set; }
    public byte[] Data { get; set; }
}

public class SmiServiceResult
{
    public bool Success { get; set; }
    public byte[] Data { get; set; }
}
