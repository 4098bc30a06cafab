using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Builds CAN interfaces for the connections of CAN adapters. Their channels list the devices the
/// CAN device managers (J1939, CANopen) find on them.
/// </summary>
public class CanInterfaceFactory : IConnectedDeviceFactory
{
    private readonly Lazy<IEnumerable<ICanDeviceManager>> _canDeviceManagers;

    public CanInterfaceFactory(Lazy<IEnumerable<ICanDeviceManager>> canDeviceManagers)
    {
        _canDeviceManagers = canDeviceManagers;
    }

    public bool CanCreateFor(IDeviceConnection connection)
    {
        return connection is ICanDeviceConnection;
    }

    public IDevice Create(IDeviceConnection connection)
    {
        return new CanInterface(connection, _canDeviceManagers);
    }
}
