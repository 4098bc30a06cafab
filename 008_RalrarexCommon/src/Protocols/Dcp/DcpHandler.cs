using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using PacketDotNet;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using SharpPcap;

namespace Ralrarex.Common.Protocols.Dcp;

/// <summary>
/// PROFINET DCP over the network adapters that packet capture reaches: an identify request to all
/// devices of a network, and the setting of a device's IP address, subnet mask and gateway.
/// </summary>
public class DcpHandler : ModelPropertyChangedBase, IDcpHandler
{
    private static readonly ILogger Logger = Logger<DcpHandler>.Create();

    /// <summary>
    /// The multicast address every PROFINET device listens to for identify requests.
    /// </summary>
    private static readonly PhysicalAddress IdentifyMulticastAddress = PhysicalAddress.Parse("01-0E-CF-00-00-00");

    /// <summary>
    /// The devices spread their answers over 1.28 s (128 times 10 ms).
    /// </summary>
    private const ushort IdentifyResponseDelay = 0x0080;

    /// <summary>
    /// How long answers are collected.
    /// </summary>
    private static readonly TimeSpan ResponseTime = TimeSpan.FromSeconds(2);

    private int _xid = Random.Shared.Next();
    private List<ICaptureDevice> _captureDevices = [];

    /// <summary>
    /// Works on every network adapter of the machine; the adapters are looked up in the background.
    /// </summary>
    public DcpHandler()
    {
        Task.Run(LoadCaptureDevices);
    }

    /// <summary>
    /// Works on the given network adapter only.
    /// </summary>
    public DcpHandler(ICaptureDevice captureDevice)
    {
        _captureDevices = [captureDevice];
    }

    public bool HasCaptureDevices => _captureDevices.Count > 0;

    public List<ICaptureDevice> CaptureDevices => _captureDevices;

    public Task<IEnumerable<DcpResult>> Search()
    {
        return Search(CaptureDevices);
    }

    public async Task<IEnumerable<DcpResult>> Search(IEnumerable<ICaptureDevice> captureDevices)
    {
        var results = await Task.WhenAll(captureDevices.Select(Identify)).ConfigureAwait(false);
        return results.SelectMany(r => r).ToList();
    }

    public bool SetIpAddress(ICaptureDevice device, string macAddress, string ipAddress, string subNetMask, string gatewayAddress)
    {
        try
        {
            // Qualifier 1: the device keeps the setting over a restart.
            var data = new byte[] { 0x00, 0x01 }
                .Concat(IPAddress.Parse(ipAddress).GetAddressBytes())
                .Concat(IPAddress.Parse(subNetMask).GetAddressBytes())
                .Concat(IPAddress.Parse(gatewayAddress).GetAddressBytes())
                .ToArray();
            var request = new DcpFrame
            {
                FrameId = DcpFrame.FrameIdGetSet,
                ServiceId = DcpFrame.ServiceIdSet,
                ServiceType = DcpFrame.ServiceTypeRequest,
                Xid = NextXid(),
                Blocks = [new DcpBlock(DcpBlock.OptionIp, DcpBlock.SuboptionIpParameter, data)]
            };

            var answers = Exchange(device, PhysicalAddress.Parse(macAddress), request, true).GetAwaiter().GetResult();

            // The device acknowledges the IP block in a control response block with error 0.
            return answers.Any(a => a.Frame.ServiceType == DcpFrame.ServiceTypeResponseSuccess
                                    && a.Frame.Blocks.Any(b => b.Option == DcpBlock.OptionControl
                                                               && b.Suboption == DcpBlock.SuboptionControlResponse
                                                               && b.Data.Length >= 3
                                                               && b.Data[0] == DcpBlock.OptionIp
                                                               && b.Data[1] == DcpBlock.SuboptionIpParameter
                                                               && b.Data[2] == 0));
        }
        catch (Exception e)
        {
            Logger.Error(e, $"Setting the IP address of {macAddress} failed.");
            return false;
        }
    }

    private async Task<IEnumerable<DcpResult>> Identify(ICaptureDevice device)
    {
        try
        {
            var request = new DcpFrame
            {
                FrameId = DcpFrame.FrameIdIdentifyRequest,
                ServiceId = DcpFrame.ServiceIdIdentify,
                ServiceType = DcpFrame.ServiceTypeRequest,
                Xid = NextXid(),
                ResponseDelay = IdentifyResponseDelay,
                Blocks = [new DcpBlock(DcpBlock.OptionAllSelector, DcpBlock.SuboptionAllSelector, [])]
            };

            var answers = await Exchange(device, IdentifyMulticastAddress, request, false).ConfigureAwait(false);

            return answers
                .Where(a => a.Frame.FrameId == DcpFrame.FrameIdIdentifyResponse && a.Frame.ServiceType == DcpFrame.ServiceTypeResponseSuccess)
                .GroupBy(a => a.Source)
                .Select(g => CreateResult(device, g.Key, g.First().Frame))
                .ToList();
        }
        catch (Exception e)
        {
            Logger.Error(e, $"DCP search on {device.Description} failed.");
            return [];
        }
    }

    private static DcpResult CreateResult(ICaptureDevice device, PhysicalAddress source, DcpFrame frame)
    {
        var result = new DcpResult
        {
            CaptureDevice = device,
            MacAddress = string.Join("-", source.GetAddressBytes().Select(b => b.ToString("X2"))),
            IpAddress = IPAddress.Any,
            SubnetMask = IPAddress.Any,
            Gateway = IPAddress.Any
        };

        // The data of a response block start with two bytes of block info.
        foreach (var block in frame.Blocks)
        {
            var data = block.Data;

            if (block.Option == DcpBlock.OptionIp && block.Suboption == DcpBlock.SuboptionIpParameter && data.Length >= 14)
            {
                result.IpAddress = new IPAddress(data[2..6]);
                result.SubnetMask = new IPAddress(data[6..10]);
                result.Gateway = new IPAddress(data[10..14]);
            }
            else if (block.Option == DcpBlock.OptionDevice && block.Suboption == DcpBlock.SuboptionDeviceId && data.Length >= 6)
            {
                result.VendorId = (ushort)((data[2] << 8) | data[3]);
                result.DeviceId = (ushort)((data[4] << 8) | data[5]);
            }
        }

        return result;
    }

    /// <summary>
    /// Sends the request on the adapter and collects the DCP answers with its Xid, until the first
    /// one or until the response time is over.
    /// </summary>
    private static async Task<List<(PhysicalAddress Source, DcpFrame Frame)>> Exchange(ICaptureDevice device, PhysicalAddress destination, DcpFrame request, bool firstAnswerOnly)
    {
        var answers = new ConcurrentQueue<(PhysicalAddress Source, DcpFrame Frame)>();
        var answered = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

        void OnPacketArrival(object sender, PacketCapture capture)
        {
            try
            {
                if (Packet.ParsePacket(LinkLayers.Ethernet, capture.Data.ToArray()) is EthernetPacket { Type: EthernetType.Profinet } ethernet)
                {
                    var frame = new DcpFrame();
                    frame.Deserialize(new MemoryStream(ethernet.PayloadData));

                    if (frame.Xid == request.Xid && frame.ServiceId == request.ServiceId && frame.ServiceType != DcpFrame.ServiceTypeRequest)
                    {
                        answers.Enqueue((ethernet.SourceHardwareAddress, frame));
                        answered.TrySetResult();
                    }
                }
            }
            catch (Exception e)
            {
                // Frames of other protocols or cut frames are no answers.
                Logger.Debug(e, "Frame skipped.");
            }
        }

        device.Open(new DeviceConfiguration { Mode = DeviceModes.None, ReadTimeout = 100 });

        try
        {
            device.Filter = "ether proto 0x8892";
            device.OnPacketArrival += OnPacketArrival;
            device.StartCapture();

            using var payload = new MemoryStream();
            request.Serialize(payload);
            var ethernet = new EthernetPacket(device.MacAddress, destination, EthernetType.Profinet) { PayloadData = payload.ToArray() };
            ((IInjectionDevice)device).SendPacket(ethernet.Bytes);

            var responseTime = Task.Delay(ResponseTime);
            await (firstAnswerOnly ? Task.WhenAny(answered.Task, responseTime) : responseTime).ConfigureAwait(false);

            device.StopCapture();
        }
        finally
        {
            device.OnPacketArrival -= OnPacketArrival;
            device.Close();
        }

        return answers.ToList();
    }

    private uint NextXid()
    {
        return (uint)Interlocked.Increment(ref _xid);
    }

    private void LoadCaptureDevices()
    {
        try
        {
            _captureDevices = CaptureDeviceList.Instance.Where(d => d.MacAddress != null).Cast<ICaptureDevice>().ToList();
            NotifyOfPropertyChange(nameof(CaptureDevices));
            NotifyOfPropertyChange(nameof(HasCaptureDevices));
        }
        catch (Exception e)
        {
            // Without the packet capture library (or the rights it needs) there is no adapter.
            Logger.Warning(e, "Packet capture is not available; DCP finds no devices.");
        }
    }
}
