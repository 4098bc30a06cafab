/*
 * Manages bus addresses: it lists known devices, sends and requests address claims, looks up a
 * device's 64-bit name by address, and commands a new address to a device identified by that name.
 */
using Ralrarex.Common.J1939.Device;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralrarex.Common.J1939.Protocol.NetworkManagement;

public interface INetworkManagementService : IDisposable
{
    event EventHandler<AddressClaimedEventArgs> DeviceAddressClaimed;

    IEnumerable<DeviceInfo> Devices { get; }

    void SendAddressClaimed(uint addressToClaim = 0);

    void RequestAddressClaimedMessage(uint address);

    Task<ulong> GetDeviceName(uint address);

    void CommandAddressToDevice(ulong deviceName, byte newAddress);
}
