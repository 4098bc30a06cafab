using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen.Sdo;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Finds the nodes on a channel, either by reading each node ID's device type (1000h) by SDO, or by
/// resetting the communication of all nodes and taking the boot-up messages (700h + node ID, state
/// 0) that come within the boot-up time. A node found gives its identity (1018h: vendor ID, product
/// code, serial number) and device name (1008h); the last two may be missing.
/// </summary>
public class CanOpenDeviceDiscovery : ICanOpenDeviceDiscovery
{
    private readonly ISdoOperationFactory _sdoOperationFactory;
    private readonly ICanOpenNmtManager _nmtManager;

    public CanOpenDeviceDiscovery(ISdoOperationFactory sdoOperationFactory, ICanOpenNmtManager nmtManager)
    {
        _sdoOperationFactory = sdoOperationFactory;
        _nmtManager = nmtManager;
    }

    /// <summary>
    /// How long the boot-up messages are waited for.
    /// </summary>
    public TimeSpan BootUpTime { get; set; } = TimeSpan.FromSeconds(2);

    public async Task<IEnumerable<DiscoveredCanOpenDevice>> DiscoverDevicesBySdo(ICanChannel canChannel, Tuple<int, int> nodeIdRange = null)
    {
        var (first, last) = nodeIdRange == null ? (1, 127) : (nodeIdRange.Item1, nodeIdRange.Item2);
        return await Identify(canChannel, Enumerable.Range(first, last - first + 1)).ConfigureAwait(false);
    }

    public async Task<IEnumerable<DiscoveredCanOpenDevice>> DiscoverDevicesByNmt(ICanChannel canChannel)
    {
        var nodeIds = new HashSet<int>();
        using (canChannel.Subscribe(sample =>
               {
                   var nodeId = (int)(sample.Value.Id - 0x700);
                   if (nodeId is >= 1 and <= 127 && sample.Value.Data.Length > 0 && sample.Value.Data[0] == (byte)HeartBeat.BootUp)
                   {
                       lock (nodeIds)
                       {
                           nodeIds.Add(nodeId);
                       }
                   }
               }, new BootUpFilter()))
        {
            _nmtManager.GetNmtManagerForChannel(canChannel).ResetCommunicationAllNodes();
            await Task.Delay(BootUpTime).ConfigureAwait(false);
        }

        List<int> found;
        lock (nodeIds)
        {
            found = nodeIds.OrderBy(n => n).ToList();
        }

        return await Identify(canChannel, found).ConfigureAwait(false);
    }

    private async Task<IEnumerable<DiscoveredCanOpenDevice>> Identify(ICanChannel canChannel, IEnumerable<int> nodeIds)
    {
        var devices = await Task.WhenAll(nodeIds.Select(nodeId => Identify(canChannel, nodeId))).ConfigureAwait(false);
        return devices.Where(d => d != null).ToList();
    }

    private async Task<DiscoveredCanOpenDevice> Identify(ICanChannel canChannel, int nodeId)
    {
        try
        {
            await Read(canChannel, nodeId, 0x1000, 0).ConfigureAwait(false);
            var vendorId = Number(await Read(canChannel, nodeId, 0x1018, 1).ConfigureAwait(false));
            var productCode = Number(await Read(canChannel, nodeId, 0x1018, 2).ConfigureAwait(false));
            var serialNumber = Number(await TryRead(canChannel, nodeId, 0x1018, 4).ConfigureAwait(false));
            var name = await TryRead(canChannel, nodeId, 0x1008, 0).ConfigureAwait(false);
            return new DiscoveredCanOpenDevice(nodeId, canChannel, new DeviceInfo(vendorId, productCode, serialNumber,
                name == null ? null : Encoding.UTF8.GetString(name).TrimEnd('\0')));
        }
        catch (SdoAbortException)
        {
            return null;
        }
    }

    private Task<byte[]> Read(ICanChannel canChannel, int nodeId, ushort index, byte subIndex) =>
        _sdoOperationFactory.CreateReadOperation(canChannel, (byte)nodeId, index, subIndex).Execute();

    private async Task<byte[]> TryRead(ICanChannel canChannel, int nodeId, ushort index, byte subIndex)
    {
        try
        {
            return await Read(canChannel, nodeId, index, subIndex).ConfigureAwait(false);
        }
        catch (SdoAbortException)
        {
            return null;
        }
    }

    private static long Number(byte[] data) => data == null ? 0 : (long)VariableDataConverter.BytesToUInteger(data);

    /// <summary>
    /// Lets through the NMT error control frames (700h to 77Fh).
    /// </summary>
    private class BootUpFilter : Interfaces.IFilter<CanFrame>
    {
        public bool Evaluate(CanFrame value) => value.Id is > 0x700 and <= 0x77F;
    }
}
