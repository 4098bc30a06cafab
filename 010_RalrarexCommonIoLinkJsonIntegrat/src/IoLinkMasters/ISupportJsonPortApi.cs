/*
 * Declares operations addressed by port index or number: enabling process data polling, reading
 * state, events and process data, and writing process data, parameters and configuration. Reads of
 * state, events and process data return at once, while writes and parameter reads return tasks.
 */
using Ralrarex.Common.Devices.IoLink;
using IoDeviceEvent = Ralrarex.Common.Devices.IoLink.Event;

namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

public interface ISupportJsonPortApi
{
    void EnableProcessDataPolling(int portIndex, int pollingRate);

    OperationalState GetOperationalState(int portIndex);

    IEnumerable<IoDeviceEvent> GetEvents(int portIndex);

    (byte[] Value, bool IsValid) GetProcessDataIn(int portIndex);

    byte[] GetProcessDataOut(int portIndex);

    Task SetProcessData(int portIndex, byte[] data);

    Task<byte[]> ReadParameter(int portIndex, int index, int subIndex);

    Task WriteParameter(int portIndex, int index, int subIndex, byte[] value);

    Task SetPortModeConfiguration(int portNr, PortModeConfiguration portModeConfiguration);

    Task SetPortConfiguration(int portNr, PortConfiguration portConfiguration);

    PortConfiguration GetPortConfiguration(int portNr);
}
