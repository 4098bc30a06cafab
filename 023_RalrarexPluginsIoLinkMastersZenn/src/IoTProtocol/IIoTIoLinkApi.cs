/*
 * Defines port-level IO-Link operations: device states, input process data, output writes,
 * parameters by index and subindex, port modes and master info, with single-port and multi-port
 * variants where both exist.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public interface IIoTIoLinkApi
    {
        DeviceState GetDeviceState(int portId);
        DeviceState[] GetDeviceStates(int[] portIds);
        ProcessData GetProcessData(int portId);
        ProcessData[] GetProcessDatas(int[] portIds);
        void SetProcessData(int portId, byte[] data);
        byte[] GetParameter(int portId, int index, int subindex);
        void SetParameter(int portId, int index, int subindex, byte[] value);
        PortMode[] GetPortModes(int[] portIds);
        PortMode GetPortMode(int portId);
        IMasterInfo GetMasterInfo();

        /// <summary>
        /// Combines state, input and output reads and one event check in a single call; the
        /// getdata-based implementation throws NotSupportedException for it.
        /// </summary>
        bool GetDeviceStatesAndProcessData(int[] portIdsPdi, int[] portIdsPdo, int[] portIdsState, int eventCheckPort, out DeviceState[] deviceStates, out ProcessData[] pdis, out ProcessData[] pdos, out IoLinkEvent @event);
    }
}
