using System;

namespace Ralrarex.Common.Devices.IoLink;

/// <summary>
/// A sensor that came up on a port or went from it, and when.
/// </summary>
public class SensorConnection
{
    public SensorConnection(IIdentity sensorIdentity, ConnectionEvent connectionEvent)
    {
        SensorIdentity = sensorIdentity;
        ConnectionEvent = connectionEvent;
        DateTime = DateTime.Now;
    }

    public DateTime DateTime { get; }

    public IIdentity SensorIdentity { get; }

    public ConnectionEvent ConnectionEvent { get; }
}
