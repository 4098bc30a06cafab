using System.Reactive.Subjects;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.J1939.Import;
using Ralrarex.Common.J1939.Protocol.Application;
using Ralrarex.Common.J1939.Signals;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.J1939.Device.Interfaces;

/// <summary>
/// A node on a J1939 network: its parameters (SPN variables read and written by memory access),
/// the signals decoded from its broadcasts (DBC), its active diagnostics and its bus settings.
/// </summary>
public interface IJ1939Device : ICanSensor<J1939DeviceConfiguration>, ITriggerVariableRefresh, IDisposable
{
    /// <summary>
    /// Raised for each DM1 message of this device that reports a trouble code.
    /// </summary>
    event EventHandler<DtcReceivedEventArgs> DtcReceived;

    DataReceiveState DataReceiveState { get; }

    /// <summary>
    /// Receives one sample per signal value decoded from the device's frames.
    /// </summary>
    Subject<Sample<ProcessData>> ProcessDataSource { get; set; }

    /// <summary>
    /// Decodes the device's frames with its DBC description; null without one.
    /// </summary>
    SignalInterpreter SignalInterpreter { get; set; }

    IEnumerable<ISignal> SensorSignals { get; }

    /// <summary>
    /// The data item of each signal, under the signal's id.
    /// </summary>
    IEnumerable<IDataItem> SignalDataItems { get; set; }

    bool HasVariables { get; }

    bool HasSignals { get; }

    Task ResetDeviceParameters();

    void SaveBufferedParameters();

    bool CanDeviceStoreVolatileParameters();

    void SetBaudRate(BaudRate newBaudRate);
}
