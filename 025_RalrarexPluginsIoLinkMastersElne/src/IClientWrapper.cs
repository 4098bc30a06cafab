/*
 * Declares the calls for talking to IO-Link masters. These cover connecting through a COM port,
 * listing masters, reading and writing indexed parameters, exchanging process data, polling events
 * and port state, reading master info, and disconnecting. Most calls return an int result code
 * next to their data, and per-port calls name a master by id and a port by index.
 */
using System.Threading.Tasks;
using Ralrarex.Common.Logging;

namespace Ralrarex.Plugins.IoLinkMasters.Elnero;

public interface IClientWrapper
{
    int Connect(string comPort);
    Task<int> ConnectAsync(string comPort);
    string[] GetMasters();
    Task<string[]> GetMastersAsync();
    (int result, byte[] data) ReadIndex(int masterId, int portIndex, int index, int subIndex);
    int WriteIndex(int masterId, int portIndex, int index, int subIndex, byte[] data);
    (int result, byte[] data, bool valid) GetProcessDataIn(int masterId, int portIndex);
    (int result, byte[] data) GetProcessDataOut(int masterId, int portIndex);
    int SetProcessDataOut(int masterId, int portIndex, byte[] data);
    (int result, int count, int warning, int mode, int pin4) GetEvents(int masterId, int portIndex);
    (int result, int portState) GetState(int masterId, int portIndex);
    (string hardwareVersion, string firmwareVersion, string vendorName) GetMasterInfo(int masterId);
    void Disconnect(int masterId);
}
