/*
 * Exercises the SDL client stack layer by layer. UDS services run against a simulated UART device
 * and a CAN bus. The UART data link is fed raw bytes to test escaping, CRC rejection and
 * resynchronisation. A session layer stub returns fixed functional answers, and a reconnecting
 * serial port decorator is checked as well. The test doubles at the end stand in for the lower
 * layers: RawLine keeps the bytes the link writes and lets a test push incoming bytes, while
 * AnsweringSessionLayer answers only functional requests.
 */
using System;
using System.Linq;
using System.Threading;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary;
using Lorsavo.Sdl.SdlClientLibrary.Datalink.Can;
using Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;
using Lorsavo.Sdl.SdlClientLibrary.Hardware.SerialPort;
using Lorsavo.Sdl.SdlClientLibrary.Network.Can;
using Lorsavo.Sdl.SdlClientLibrary.Network.Uart;
using Lorsavo.Sdl.SdlClientLibrary.Transport.Tp20;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using LorsavoDevice;
using Xunit;

namespace Ralrarex.Tests.Lorsavo;

public class SdlClientTests
{
    /// <summary>
    /// The address of the simulated device, also used as the source address of every stubbed
    /// answer.
    /// </summary>
    private const ushort Node = 0x10;

    [Fact]
    public void UartClientRunsUdsServicesOnDevice()
    {
        var device = new SdlUartDevice(Node);
        device.Server.P2Ms = 75;
        using var client = SdlClientBuilder.Create()
            .WithCustomSerialPortImplementation((_, _) => device)
            .WithUartTp20("COM-test")
            .WithP2ServerMax(2000)
            .Build();

        Assert.Equal(75, client.SessionControl(Node, DiagnosticSession.ExtendedDiagnostic));
        var serial = Enumerable.Range(0, 100).Select(i => (byte)(i * 7)).ToArray(); // segmented both ways
        client.WriteDataByIdentifier(Node, 0xF18C, serial);
        Assert.Equal(serial, client.ReadDataByIdentifier(Node, 0xF18C));
        client.TesterPresent(Node);
    }

    [Fact]
    public void CanStackCarriesUdsInEightByteFrames()
    {
        var bus = new CanDevice(0x10);
        var logger = new CommunicationLogger();
        // The stack is built by hand from the bottom up: the CAN data link on the bus, the network
        // with own address 0xFE, then transport, session and service layers.
        var transport = new SdlTransport(new CanNetwork(new CanDataLink(bus, logger), 0xFE, logger), logger);
        using var client = new ServiceLayer(0xFE, new SessionLayer(transport, logger), logger, null);
        client.P2ServerMs = 10000; // the default 500 ms, and 2 s too, are too short for a loaded test run

        // Twenty bytes do not fit in one eight-byte frame, so the transport has to segment both
        // the write and the read answer.
        var value = Enumerable.Range(0, 20).Select(i => (byte)i).ToArray();
        client.WriteDataByIdentifier(Node, 0x0101, value);
        Assert.Equal(value, client.ReadDataByIdentifier(Node, 0x0101));
    }

    [Fact]
    public void NegativeResponsesAndSilenceBecomeErrors()
    {
        var device = new SdlUartDevice(Node);
        using var client = SdlClientBuilder.Create()
            .WithCustomSerialPortImplementation((_, _) => device)
            .WithUartTp20("COM-test")
            .WithRequestTimeout(300).WithP2ServerMax(200).WithRetryCount(0)
            .Build();

        var unknown = Assert.Throws<ServiceException>(() => client.ReadDataByIdentifier(Node, 0x1234));
        Assert.Equal(NegativeResponseCode.Request_Out_Of_Range, unknown.Nrc);
        // The device refuses a download outside the programming session with
        // Conditions_Not_Correct.
        var notProgramming = Assert.Throws<ServiceException>(() => client.RequestDownload(Node, 0, 1, 0, 16));
        Assert.Equal(NegativeResponseCode.Conditions_Not_Correct, notProgramming.Nrc);
        // A seed is requested first, so the wrong key is checked as a key and answered
        // Invalid_Key.
        client.SecurityAccess_RequestSeed(Node, 1);
        var wrongKey = Assert.Throws<ServiceException>(() => client.SecurityAccess_SendKey(Node, 1, new byte[] { 1 }));
        Assert.Equal(NegativeResponseCode.Invalid_Key, wrongKey.Nrc);
        // With retry count 0, the unanswered request fails after the 300 ms request timeout.
        Assert.Throws<TimeoutException>(() => client.TesterPresent(0x22)); // nobody at 0x22
        // Address 0 is refused with ArgumentException.
        Assert.Throws<ArgumentException>(() => client.ReadDataByIdentifier(0, 0xF186));
    }

    [Fact]
    public void UartFramesAreEscapedAndCheckedByCrc()
    {
        var line = new RawLine();
        line.Open();
        using var link = new UartDataLink(line, new CommunicationLogger());
        var received = new System.Collections.Concurrent.ConcurrentQueue<byte[]>();
        link.FrameReceived += (_, e) => received.Enqueue(e.Frame);

        var payload = new byte[] { 0x01, 0x89, 0x76, 0x02 };
        link.Transmit(payload);
        var frame = line.Written.ToArray();
        // Payload 01 89 76 02 is expected framed as 89 01 76 74 76 77 02: the leading 0x89 opens
        // the frame, 0x89 inside becomes 76 74, and 0x76 becomes 76 77.
        Assert.Equal(new byte[] { 0x89, 0x01, 0x76, 0x74, 0x76, 0x77, 0x02 }, frame.Take(7));
        Assert.Equal(0x89, frame[^1]);
        // Escaping keeps 0x89 out of everything between the first and last byte, so it can only
        // mark frame boundaries.
        Assert.DoesNotContain((byte)0x89, frame.Skip(1).Take(frame.Length - 2));

        var corrupted = frame.ToArray();
        // Flipping a payload byte must make the link drop the first frame, so only the intact copy
        // pushed next is delivered.
        corrupted[1] ^= 0xFF;
        line.Push(corrupted);
        line.Push(frame);
        Assert.True(SpinWait.SpinUntil(() => received.Count > 0, 2000));
        // The pause gives a wrongly accepted second frame time to arrive before Assert.Single
        // checks the count.
        Thread.Sleep(100);
        Assert.Single(received);
        Assert.Equal(payload, received.Single());
    }

    [Fact]
    public void UartLinkResynchronisesAfterAPartialFrameAndDropsTooShortFrames()
    {
        var line = new RawLine();
        line.Open();
        var logger = new CommunicationLogger();
        var link = new UartDataLink(line, logger);
        using var network = new SdlUartNetwork(link, 0xFE, logger);
        var received = new System.Collections.Concurrent.ConcurrentQueue<byte[]>();
        network.MessageReceived += (_, e) => received.Enqueue(e.Message.Data);

        // The destination 0xFE is the network's own address, so pushing the written frame back in
        // makes it a message for this node.
        network.Transmit(0xFE, new byte[] { 0x50 }); // a frame to this node, looped back below
        var frame = line.Written.ToArray();
        line.Written.Clear();
        link.Transmit(new byte[] { 0x03, 0x00, 0x10 }); // too short for a target
        var shortFrame = line.Written.ToArray();

        // The tail of a frame the receiver came in on, then the short frame, then a whole one.
        line.Push(new byte[] { 0x55, 0x89 }.Concat(shortFrame).Concat(frame).ToArray());
        Assert.True(SpinWait.SpinUntil(() => received.Count > 0, 2000));
        Assert.Equal(new byte[] { 0x50 }, received.Single());
    }

    [Fact]
    public void FunctionalResetGivesThePowerDownTimeOfThePositiveAnswers()
    {
        // 0x51 is the positive UDS answer to ECU reset, carrying 5. 0x7F is a negative answer.
        var session = new AnsweringSessionLayer(new byte[] { 0x51, 0x01, 0x05 }, new byte[] { 0x7F, 0x11, 0x22 });
        using var client = new ServiceLayer(0xFE, session, new CommunicationLogger(), null);

        // Only the positive answer's power-down time of 5 is returned, and the negative one does
        // not make the call fail.
        Assert.Equal(5, client.EcuReset_Functional());
    }

    [Fact]
    public void ExplicitReopenEndsTheAutomaticReconnect()
    {
        var line = new RawLine();
        var port = new SerialPortAutoReconnectDecorator(line, new CommunicationLogger());
        port.Open();
        line.Close(); // the port is lost
        // After the line is closed underneath it, a write through the decorator fails with
        // InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => port.Write(new byte[] { 1 }, 0, 1));
        port.Open();

        var watch = System.Diagnostics.Stopwatch.StartNew();
        port.Write(new byte[] { 2 }, 0, 1);
        // A write after the explicit Open must return within 500 ms, not wait on an automatic
        // reconnect.
        Assert.True(watch.ElapsedMilliseconds < 500, $"write took {watch.ElapsedMilliseconds} ms");
    }

    /// <summary>
    /// Answers every functional request with the given responses, as from node 0x10.
    /// </summary>
    private class AnsweringSessionLayer : ISessionLayer
    {
        private readonly byte[][] _answers;
        public AnsweringSessionLayer(params byte[][] answers) => _answers = answers;
        public uint RequestTimeoutMs { get; set; }
        public uint P2ServerMs { get; set; }
        /// <summary>
        /// Any single-target request fails, so a test can only pass through the functional path.
        /// </summary>
        public Response ExecuteRequest(Request request, bool responseExpected = true) => throw new NotSupportedException();
        public System.Collections.Generic.IEnumerable<Response> ExecuteFunctionalRequest(Request request, bool responseExpected = true) =>
            _answers.Select(a => new Response { SourceAddress = Node, Data = a }).ToList();
        public void Dispose() { }
    }

    /// <summary>
    /// A line that keeps what is written and delivers what a test pushes.
    /// </summary>
    private class RawLine : SerialLine
    {
        public System.Collections.Generic.List<byte> Written { get; } = new();
        /// <summary>
        /// Pushed bytes go through Send to the link's receiving side.
        /// </summary>
        public void Push(byte[] bytes) => Send(bytes);
        protected override void OnReceived(byte[] bytes) => Written.AddRange(bytes);
    }
}
