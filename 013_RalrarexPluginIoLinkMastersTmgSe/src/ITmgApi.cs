/*
 * Defines the operations on USB IO-Link masters. Masters are listed and connected by name, and
 * Connect yields an integer id that later calls pass back with a port index to read port state and
 * mode, read or write process data, and read or write indexed parameters.
 */
namespace Ralrarex.Plugin.IoLinkMasters.TmgServer;

public interface ITmgApi : IDisposable
{
    IEnumerable<string> GetAvailableMasters();
    int Connect(string comPort);
    void Disconnect(int id);
    int GetPortState(int id, int portIndex, out int errorCode);
    int GetMode(int id, int portIndex, out int errorCode);
    (byte[]? Data, bool Valid) GetProcessDataIn(int master, int portIndex, out int errorCode);
    byte[]? GetProcessDataOut(int master, int portIndex, out int errorCode);
    void SetProcessDataOut(int master, int portIndex, byte[] data, out int errorCode);
    byte[]? ReadIndex(int master, int portIndex, int index, int subIndex, out int errorCode, out int iolinkResult);

    void WriteIndex(int master, int portIndex, int index, int subIndex, byte[] data, out int errorCode,
        out int iolinkResult);
}
