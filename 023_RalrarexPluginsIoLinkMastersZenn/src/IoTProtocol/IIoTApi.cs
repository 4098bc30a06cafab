/*
 * Covers low-level calls: acyclic IO-Link parameter read and write by port, index and subindex,
 * plus path-based getdata and getdatamulti queries.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    internal interface IIoTApi
    {
        void IolWriteACyclic(int portId, int index, int subindex, byte[] value);
        byte[] IolReadACyclic(int portId, int index, int subindex);
        GetDataResponse GetData(string path);
        GetDataMultiResponse GetDataMulti(string[] paths);
    }
}
