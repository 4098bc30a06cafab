/*
 * Declares the operations a client runs against a master over its JSON interface, addressed by
 * port id: reading device states, port modes and process data, reading and writing parameters by
 * index and subindex, fetching events, changing port configuration and setting credentials. The
 * client is disposable, so whoever gets one must release it.
 */
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using System.Net;

namespace Ralrarex.Common.IoLink.JsonIntegration;

public interface IJsonIoLinkApi : IDisposable
{
    Task<DeviceState[]> GetDeviceStates(int[] portIds);

    Task<ProcessData> GetProcessData(int portId);

    Task SetProcessData(int portId, byte[] data);

    Task<byte[]> GetParameter(int portId, int index, int subindex);

    Task SetParameter(int portId, int index, int subindex, byte[] value);

    Task<PortMode[]> GetPortModes(int[] portIds);

    Task<IMasterInfo> GetMasterInfo();

    /// <summary>
    /// Each event comes paired with the time the master reported for it.
    /// </summary>
    Task<List<(string EventTime, IoLinkEvent IoLinkEvent)>> GetEvents(int portId);

    Task<ProcessData> GetProcessDataOut(int portId);

    Task<bool> SetPortModeConfiguration(int portId, PortModeConfiguration portModeConfiguration);
    
    Task<bool> SetPortConfiguration(int portId, PortConfiguration portConfiguration);

    /// <summary>
    /// Unlike the other port reads this one is synchronous, and its signature allows a null result.
    /// </summary>
    PortConfiguration?  GetPortConfiguration(int portId);

    void SetCredentials(AuthenticationSchemes scheme, string userName, string password, string? ipAddress = null);
    
    Task<int> GetMasterVendorId();
}
