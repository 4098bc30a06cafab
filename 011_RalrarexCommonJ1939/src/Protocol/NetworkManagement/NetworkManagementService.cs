/*
 * Tracks which J1939 device names hold which bus addresses and sends the messages that claim,
 * request and command addresses. The constructor subscribes to the transport layer's PduReceived
 * event, and every received PDU goes through HandleNetworkManagement. Claims from other nodes
 * update the concurrent name-to-address table and raise DeviceAddressClaimed, a claim on our own
 * address may trigger a new claim, and a matching address-claim request is answered with our
 * claim. GetDeviceName pairs a request with a PduReader to wait for one reply, and Dispose
 * detaches the event handler.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Protocol.Transport;
using Ralrarex.Common.Logging;
using PacketDotNet.Utils.Converters;

namespace Ralrarex.Common.J1939.Protocol.NetworkManagement;

public class AddressClaimedEventArgs : EventArgs
{
    /// <summary>
    /// PreviousAddress keeps the Constants.AddressNotControlled default when the device is new or
    /// its address did not change; only a changed address passes the old one.
    /// </summary>
    public AddressClaimedEventArgs(ulong deviceName, byte address, byte previousAddress = Constants.AddressNotControlled)
    {
        DeviceName = deviceName;
        Address = address;
        PreviousAddress = previousAddress;
    }

    public ulong DeviceName { get; }
    public byte Address { get; }
    public byte PreviousAddress { get; }
}

public class NetworkManagementService : INetworkManagementService
{
    private const uint AddressClaimPgn = 0xEE00;
    private const uint AddressClaimRequestPgn = 0xEA00;
    private const uint CommandedAddressPgn = 0xFED8;
    private const ulong ManagementReservedDeviceName = 0x8100001FFFFFUL;
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<NetworkManagementService>.Create();
    /// <summary>
    /// Keyed by device name, so each name maps to exactly one address; concurrent because the
    /// receive event writes it while Devices reads it.
    /// </summary>
    private readonly ConcurrentDictionary<ulong, byte> _addressTable = new();

    private readonly Func<byte> _getServiceToolAddress;

    private readonly ITransportLayer _transportLayer;

    public NetworkManagementService(ITransportLayer transportLayer, Func<byte> getServiceToolAddress)
    {
        _transportLayer = transportLayer;
        _getServiceToolAddress = getServiceToolAddress;
        _transportLayer.PduReceived += TransportLayerOnPduReceived;
    }

    public event EventHandler<AddressClaimedEventArgs> DeviceAddressClaimed;
    public IEnumerable<DeviceInfo> Devices => GetDeviceList();

    public void SendAddressClaimed(uint addressToClaim = 0)
    {
        Logger.Debug($"Attempt to claim address {addressToClaim}");
        if (!Utils.IsAddressValid(addressToClaim))
        {
            throw new Exception($"Address {addressToClaim} is invalid to claim.");
        }

        //ID for address claim
        var id = Id.CreateId(0xEE, Constants.AddressBroadCast,
            addressToClaim, 6, 0, 0);
        var data = BitConverter.GetBytes(ManagementReservedDeviceName);

        _transportLayer.Transmit(new Pdu(id, data));
    }

    public void CommandAddressToDevice(ulong deviceName, byte newAddress)
    {
        try
        {
            //sends newAdress and the old device name to set new adress
            var byteDeviceName = BitConverter.GetBytes(deviceName);
            var data = new List<byte>();
            // Reversing the native-order bytes puts the most significant byte of the name first on
            // little-endian hosts; with the address byte appended the payload is 9 bytes, so
            // Transmit fragments it into ceil(9/7) = 2 data packets.
            data.AddRange(byteDeviceName.Reverse());
            data.Add(newAddress);

            var id = Id.CreateIdFromPgn(CommandedAddressPgn, 0, 0, 6);
            _transportLayer.Transmit(new Pdu(id, data.ToArray()));
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Commanding address to device failed.");
            throw;
        }
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _transportLayer.PduReceived -= TransportLayerOnPduReceived;
    }

    /// <inheritdoc />
    public void RequestAddressClaimedMessage(uint address = Constants.AddressBroadCast)
    {
        // The three data bytes carry the requested PGN 0xEE00 low byte first, the same pattern
        // HandleNetworkManagement answers.
        var pdu = new Pdu(Id.CreateId(0xEA,
                address, 0, 6, 0, 0), new byte[] { 0, 0xEE, 00 });
        _transportLayer.Transmit(pdu);
    }

    /// <inheritdoc />
    public async Task<ulong> GetDeviceName(uint address)
    {
        // Created before the request is sent so that a reply arriving at once is already queued;
        // it only accepts address-claim PDUs from the queried address.
        var pduReader = new PduReader(_transportLayer, (byte?)address, AddressClaimPgn);

        RequestAddressClaimedMessage(address);
        try
        {
            // If no reply arrives within 500 ms the reader throws OperationCanceledException,
            // which maps to 0, as does a reply shorter than 8 bytes.
            var pdu = await pduReader.ReadNextPdu(500);
            if (pdu.Data.Length < 8)
            {
                return 0;
            }
            return PacketDotNet.Utils.Converters.EndianBitConverter.Big.ToUInt64(pdu.Data, 0);
        }
        catch (OperationCanceledException)
        {
            return 0;
        }
        finally
        {
            pduReader.Dispose();
        }
    }

    private List<DeviceInfo> GetDeviceList()
    {
        var devices = new List<DeviceInfo>();
        foreach (var dev in _addressTable.ToArray())
        {
            var deviceName = dev.Key;
            var address = dev.Value;
            devices.Add(new DeviceInfo(new DeviceName(deviceName), address));
        }

        return devices.OrderBy(device => device.Address).ToList();
    }

    private void TransportLayerOnPduReceived(object sender, PduReceivedEventArgs e)
    {
        HandleNetworkManagement(e.Pdu);
    }

    private void HandleNetworkManagement(Pdu pdu)
    {
        // Requesting info
        switch (pdu.Id.Pgn)
        {
            case AddressClaimPgn:
                // Claims shorter than 8 bytes carry no full name and are dropped before any
                // decoding.
                if (pdu.Data.Length < 8)
                {
                    break;
                }
                // A claim from a node using our own address is never added to the table; it is
                // either ignored or answered with a new claim.
                if (IsClamingOurAddress(pdu))
                {
                    // The numerically lower device name wins the conflict, so a name smaller than
                    // ours means we do nothing here.
                    if (HasHighPriority(pdu))
                    {
                        // Another node has higher priority and joined the bus with the same address. We need to select
                        // another address instead.
                        // Not needed for this modul as it always has lowest priority
                        break;
                    }

                    Logger.Debug("Node with lower priority joined the bus with the same address. Keeping the address");
                    SendAddressClaimed(0);
                } else
                {
                    // Claims from any other source address update the table, with the name read
                    // most significant byte first.
                    HandleAddressClaimed(pdu.Id.SourceAddress,
                    EndianBitConverter.Big.ToUInt64(pdu.Data, 0));
                }
                break;

            case AddressClaimRequestPgn:
                // Only a request whose data is exactly these three bytes gets a reply; other
                // request payloads and all other PGNs fall through unanswered.
                if (pdu.Data.SequenceEqual(new byte[] { 0x00, 0xEE, 0x00 }))
                {
                    SendAddressClaimed(0);
                }
                break;
        }
    }

    private void HandleAddressClaimed(byte address, ulong deviceName)
    {
        // Each of the three outcomes raises DeviceAddressClaimed on the receive path. Example:
        // name N recorded at 0x20 claims 0x21, so the entry is replaced and the event carries
        // Address 0x21 and PreviousAddress 0x20.
        if (_addressTable.TryGetValue(deviceName, out var oldAddress))
        {
            if (address == oldAddress)
            {
                // Address already known
                DeviceAddressClaimed?.Invoke(this,
                    new AddressClaimedEventArgs(deviceName, address));
            }
            else
            {
                // Replace address with new one
                _addressTable.TryRemove(deviceName, out var previousAddress);
                _addressTable.TryAdd(deviceName, address);

                DeviceAddressClaimed?.Invoke(this,
                    new AddressClaimedEventArgs(deviceName, address, previousAddress));
            }
        }
        else
        {
            // Device not known yet. Add to table
            _addressTable.TryAdd(deviceName, address);

            DeviceAddressClaimed?.Invoke(this,
                new AddressClaimedEventArgs(deviceName, address));
        }
    }


    private bool IsClamingOurAddress(Pdu addressClaimedPdu)
    {
        return addressClaimedPdu.Id.SourceAddress == _getServiceToolAddress();
    }

    private static bool HasHighPriority(Pdu addressClaimedPdu)
    {
        return BitConverter.ToUInt64(addressClaimedPdu.Data, 0) < ManagementReservedDeviceName;
    }
}
