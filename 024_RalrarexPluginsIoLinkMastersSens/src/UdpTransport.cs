/*
 * Sends request frames by UDP to port 5010 at the configured address and matches replies by
 * command byte. Open starts a background loop that receives datagrams and reassembles ISDU
 * fragments. The loop also caches the latest process data and event frames and files replies in a
 * dictionary keyed by command. ExecuteRequest polls that dictionary until its reply appears or the
 * time runs out. Open must run before any send, and Close stops the loop and releases the socket.
 */
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.IoLinkMasters.SensControl;

public class UdpTransport : IUdpTransport
{
    private static readonly ILogger Logger = Logger<UdpTransport>.Create();

    /// <summary>
    /// Holds the latest reply for each command byte. The receive loop fills it and ExecuteRequest
    /// takes from it, and a newer reply for the same command replaces one that has not been read.
    /// </summary>
    private readonly ConcurrentDictionary<byte, byte[]> _receivedPackets = new ConcurrentDictionary<byte, byte[]>();

    private readonly IPEndPoint _localeEndPoint;

    /// <summary>
    /// Holds the last accepted event frame without its first five bytes. It stays null until one
    /// arrives and afterwards is only replaced.
    /// </summary>
    private byte[] _eventIndication;

    /// <summary>
    /// Holds the ISDU fragments of one reply until that reply is complete, and only the receive
    /// loop uses it.
    /// </summary>
    private IsduPacketCollector _isduPacketCollector;

    /// <summary>
    /// Holds the last accepted process data frame without its first five bytes, null until one
    /// arrives.
    /// </summary>
    private byte[] _processDataIn;

    private bool _receive = true;

    private Task _receiveTask;

    private UdpClient _udpClient;

    public UdpTransport(string ip, IPEndPoint localeEndPoint, int port)
    {
        Ip = ip;
        Port = port;
        _localeEndPoint = localeEndPoint;
    }

    public string Ip { get; }

    public int Port { get; }

    public bool IsOpen => _udpClient != null;

    public byte[] ExecuteRequest(byte[] request, int timeoutMs)
    {
        byte command = request[0];
        // Drops any earlier reply for this command so that a stale reply is not returned for the
        // new request.
        RemoveResponseForCommand(command);
        // _udpClient is only set by Open, so Open must run before any request.
        _udpClient.Send(request, request.Length, new IPEndPoint(IPAddress.Parse(Ip), 5010));
        // Polls every 10 ms, timeoutMs / 10 times, so 300 ms gives 30 checks. Below 10 ms nothing
        // is polled and the timeout is thrown at once.
        for (int i = 0; i < timeoutMs / 10; i++)
        {
            if (_receivedPackets.ContainsKey(command))
            {
                _receivedPackets.TryRemove(command, out var value);
                return value;
            }

            Thread.Sleep(10);
        }

        throw new TimeoutException($"No response received for command {command} within {timeoutMs} ms.");
    }

    public void SendHeartbeat()
    {
        // The heartbeat command is sent alone with no length byte.
        _udpClient.Send(new byte[1] { (byte)Command.Heartbeat }, 1, new IPEndPoint(IPAddress.Parse(Ip), 5010));
    }

    public byte[] GetProcessData()
    {
        return _processDataIn;
    }

    public byte[] GetEvents()
    {
        return _eventIndication;
    }

    public void Open()
    {
        if (_udpClient == null)
        {
            // Binds to the given local end point when one is provided. A second Open while the
            // transport is open does nothing.
            _udpClient = ((_localeEndPoint != null) ? new UdpClient(_localeEndPoint) : new UdpClient());
            _udpClient.Client.ReceiveTimeout = 1000;
            _receive = true;
            _receiveTask = Task.Run(ReceiveTask);
        }
    }

    public async Task<UdpReceiveResult> ReceiveAsync()
    {
        return await _udpClient.ReceiveAsync();
    }

    public async Task ReceiveTask()
    {
        while (_receive)
        {
            UdpReceiveResult receiveResult;
            try
            {
                receiveResult = await _udpClient.ReceiveAsync();
            }
            catch (ObjectDisposedException)
            {
                // Close disposes the client, which ends the loop here.
                break;
            }
            catch (SocketException e)
            {
                Logger.Error(e, "Error receiving udp packet from " + Ip);
                await Task.Delay(10);
                continue;
            }
            if (receiveResult.Buffer.Length != 0)
            {
                byte[] bytesToProcess = null;
                try
                {
                    // Returns null while ISDU fragments are still incomplete. An unknown command
                    // byte throws, and that datagram is dropped.
                    bytesToProcess = ProcessPacketSplitting(receiveResult.Buffer);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }

                if (bytesToProcess != null && bytesToProcess.Length != 0)
                {
                    byte command = bytesToProcess[0];
                    if (command == (byte)Command.PdiInput && bytesToProcess.Length > 1)
                    {
                        byte length = bytesToProcess[1];
                        // A frame is accepted only when its length byte equals the datagram size,
                        // and its first five bytes are stripped.
                        if (bytesToProcess.Length == length)
                        {
                            _processDataIn = bytesToProcess.Skip(5).ToArray();
                        }
                    }

                    // Event frames go only to the event cache. Every other command byte, including
                    // process data, is also filed as a reply under its command.
                    if (command == (byte)Command.EventIndication)
                    {
                        if (bytesToProcess.Length > 1)
                        {
                            byte length = bytesToProcess[1];
                            if (bytesToProcess.Length == length)
                            {
                                _eventIndication = bytesToProcess.Skip(5).ToArray();
                            }
                        }
                    }
                    else if (_receivedPackets.ContainsKey(command))
                    {
                        _receivedPackets[command] = bytesToProcess;
                    }
                    else
                    {
                        _receivedPackets.TryAdd(command, bytesToProcess);
                    }
                }
            }

            // Waits 10 ms after every datagram, so at most about 100 datagrams per second are
            // handled.
            await Task.Delay(10);
        }
    }

    public void Close()
    {
        // Clearing the flag stops the loop after its current receive, and the wait allows up to 1
        // s. Closing the socket afterwards ends a receive that is still waiting.
        _receive = false;
        _receiveTask?.Wait(1000);
        _udpClient?.Close();
        _udpClient = null;
    }

    private byte[] ProcessPacketSplitting(byte[] packet)
    {
        // The first byte decides the handling. ISDU datagrams may be fragments and go to the
        // collector, while other known commands pass through unchanged.
        Command command = (Command)packet[0];
        switch (command)
        {
            case Command.Isdu:
                return ProcessIdsu(packet);
            case Command.ReadParam:
            case Command.WriteParam:
            case Command.PdiInput:
            case Command.Mode:
            case Command.PdOutUpdate:
            case Command.EventIndication:
            case Command.ModeChange:
            case Command.GetMode:
            case Command.ReadSerialNumber:
            case Command.ReadProductName:
            case Command.ReadVendor:
            case Command.ReadHardwareVersion:
            case Command.ReadSoftwareVersion:
            case Command.Heartbeat:
                return packet;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private byte[] ProcessIdsu(byte[] packet)
    {
        try
        {
            if (_isduPacketCollector == null)
            {
                // The first ISDU datagram starts a collector and later ones are added to it. Once
                // it reports complete, the combined frame is returned and the collector is reset.
                _isduPacketCollector = IsduPacketCollector.Create(packet);
            }
            else
            {
                _isduPacketCollector.AddPacket(packet);
            }

            if (_isduPacketCollector.IsComplete)
            {
                byte[] result = _isduPacketCollector.CreateCombinedPacket();
                _isduPacketCollector = null;
                return result;
            }
        }
        catch (TransportException exception)
        {
            // A bad fragment discards everything collected so far, so the next ISDU datagram
            // starts a new collector.
            _isduPacketCollector = null;
            Logger.Error(exception, "Error processsing Isdu packet: " + packet?.ToHexString());
        }

        return null;
    }

    private void RemoveResponseForCommand(byte command)
    {
        _receivedPackets.TryRemove(command, out _);
    }
}
