namespace Ralrarex.Common.Devices.IoLink;

/// <summary>
/// NotConnected is the zero value and therefore the default. The masters report their port
/// states under the further names below.
/// </summary>
public enum OperationalState
{
    NotConnected,
    Operational,
    Error,
    Unknown,
    Connected,
    NoDevice,
    Operate,
    Inactive,
    Fault,
    Running,
    NotRunning,
    PortStateOperate,
    PortStateFault,
    PortStateDigitalInput
}
