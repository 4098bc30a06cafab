/*
 * Tests an SMI client (Smi over SmiProtocol) running on a Transport, either against an in-process
 * SmiMaster or against a bare SerialLine subclass. The first test runs one whole session:
 * activation, firmware and ident queries, port configuration and status, process data with pushed
 * updates, ISDU writes and reads including an error reply, and event acknowledgement. The second
 * test checks that Close and Dispose end the transport's listen loop, which shows when the loop
 * stops setting the line's read timeout. The third test feeds a stale reply ahead of the real one
 * to check that a request takes only its own answer.
 */
using System;
using System.Threading;
using Lorsavo.Common.Utils.Endianness;
using Lorsavo.Smi.SmiClientLibrary.Application;
using Lorsavo.Smi.SmiClientLibrary.Protocol;
using Lorsavo.Smi.SmiClientLibrary.Transport;
using LorsavoDevice;
using Xunit;

namespace Ralrarex.Tests.Lorsavo;

public class SmiClientTests
{
    [Fact]
    public void SmiConfiguresPortsAndExchangesDataWithTheMaster()
    {
        var master = new SmiMaster { FirmwareVersion = "2.4.1", PortCount = 4 };
        var transport = new Transport(master, new BigEndianConverter());
        // Smi waits only 500 ms for the answer to its activation; under load the transport's
        // listen loop (it sets the port's read timeout on each pass) may start later than that.
        transport.Open();
        Assert.True(SpinWait.SpinUntil(() => master.ReadTimeout > 0, 10000));
        // Constructing Smi is expected to activate the master by itself, as the next assertion
        // checks.
        using var smi = new Smi(transport);
        try
        {
            Assert.True(master.Active);
            Assert.Equal("2.4.1", smi.SMI_AppFwInfo().Version);
            // A second SmiProtocol on the same transport sends the raw service request, and its
            // ArgBlock is decoded with the same big-endian converter, so the PortCount of 4 set on
            // the master must come back as MaxNumberOfPorts.
            var ident = SmiMasterIdent.ParseBytes(new SmiProtocol(transport, new BigEndianConverter()).RequestSmiService(1, 0, 0x0001).ArgBlock, new BigEndianConverter());
            Assert.Equal(4, ident.MaxNumberOfPorts);

            smi.SMI_PortConfiguration(0, SmiPortConfiguration.PortModes.IolAutostart, SmiPortConfiguration.IoBehavior.NotSupported,
                SmiPortConfiguration.ValidationBackup.NoDeviceCheck, 10000, 0x0310, 0x123456);
            var configuration = smi.SMI_ReadbackPortConfiguration(0);
            // The readback must return the cycle time, vendor and device id exactly as they were
            // written.
            Assert.Equal((10000u, (ushort)0x0310, 0x123456u), (configuration.PortCycleTime, configuration.VendorId, configuration.DeviceId));
            var status = smi.SMI_PortStatus(0);
            Assert.Equal(SmiPortStatus.StatusInfo.Operate, status.PortStatusInfo);
            Assert.Equal(0x123456u, status.DeviceId);

            SmiPdIn pushed = null;
            smi.PdInValuesReceived += (_, e) => pushed = e;
            smi.SMI_Subscribe(0, true, SmiSubscribe.ServiceIdPdIn);
            // The test addresses this port as 0 on the client and as 1 on the master, and the data
            // still matches.
            master.SetPdIn(1, new byte[] { 7, 8 });
            smi.SMI_PDOut(0, true, new byte[] { 1, 2, 3 });
            var pd = smi.SMI_PDInOut(0);
            Assert.Equal(new byte[] { 7, 8 }, pd.InputProcessData);
            Assert.Equal(new byte[] { 1, 2, 3 }, pd.OutputProcessData);
            // The push arrives on the transport's listen task, not on the test thread, so it is
            // polled for up to 2 s.
            Assert.True(SpinWait.SpinUntil(() => pushed != null, 2000));
            Assert.Equal(new byte[] { 7, 8 }, pushed.InputProcessData);

            smi.SMI_DeviceWrite(0, 0x0018, 0, new byte[] { 0x41, 0x42 });
            Assert.Equal(new byte[] { 0x41, 0x42 }, smi.SMI_DeviceRead(0, 0x0018, 0).OnRequestData);
            // Index 0x0019 was never written, so the read fails, and its SmiException carries the
            // device's error code.
            var missing = Assert.Throws<SmiException>(() => smi.SMI_DeviceRead(0, 0x0019, 0));
            Assert.Equal(0x8011, missing.ErrorCode);

            SmiIolEvent received = null;
            smi.IolEventReceived += (_, e) => received = e;
            master.RaiseEvent(1, 0xE4, 0x8CA0);
            // The test waits for the acknowledgement and only then checks the received event, so
            // the client must have raised IolEventReceived by the time it acknowledges.
            Assert.True(SpinWait.SpinUntil(() => master.Acknowledged.Count > 0, 2000));
            Assert.Equal((ushort)0x8CA0, received.EventCode);
            Assert.Equal(((byte)1, (ushort)0xA000), master.Acknowledged[0]);
        }
        finally
        {
            // Disconnect sits in finally so it runs even when an assertion throws, and it runs
            // before the using declaration disposes smi.
            smi.Disconnect();
        }
    }

    [Fact]
    public void TransportStopsListeningOnCloseAndDispose()
    {
        var line = new RawLine();
        var transport = new Transport(line, new BigEndianConverter());
        transport.Open();
        using var handling = new ManualResetEventSlim();
        using var release = new ManualResetEventSlim();
        // The handler signals that it has started and then blocks, which keeps the listen task
        // busy while Close runs.
        transport.PacketReceived += (_, _) => { handling.Set(); release.Wait(5000); };
        line.Push(new byte[] { 0x01, 0x00, 0xFF, 0xF0, 0x00, 0x01, 0x00 });
        Assert.True(handling.Wait(10000));
        transport.Close(); // while the listen task still handles the packet
        release.Set();
        Assert.False(line.IsOpen);

        var idle = new RawLine();
        var disposed = new Transport(idle, new BigEndianConverter());
        disposed.Open();
        Assert.True(SpinWait.SpinUntil(() => idle.ReadTimeout > 0, 10000));
        disposed.Dispose();
        Thread.Sleep(200); // the listen loop ends its pass
        // After Dispose, the timeout is cleared by hand; if the loop were still running it would
        // set the timeout again within the next 200 ms.
        idle.ReadTimeout = 0;
        Thread.Sleep(200);
        Assert.Equal(0, idle.ReadTimeout); // set on every pass of the loop
    }

    [Fact]
    public void AReplyToAnEarlierRequestQueuedAheadOfTheAnswerIsNotTakenForIt()
    {
        // LateReplyTransport delivers the 0xAA reply before the 0xBB one, so a protocol that took
        // the first packet would return the wrong ArgBlock.
        var response = new SmiProtocol(new LateReplyTransport(), new BigEndianConverter()).RequestSmiService(1, 0, 0x0001, timeout: 2000);

        Assert.Equal(new byte[] { 0xBB }, response.ArgBlock);
    }

    /// <summary>
    /// A line that delivers what a test pushes and drops what is written.
    /// </summary>
    private class RawLine : SerialLine
    {
        public void Push(byte[] bytes) => Send(bytes);
        protected override void OnReceived(byte[] bytes) { }
    }

    /// <summary>
    /// Answers each request after the late reply to an earlier one (0xAA), both in before the
    /// caller wakes.
    /// </summary>
    private class LateReplyTransport : ITransport
    {
        public event EventHandler<byte[]> PacketReceived;
        public bool IsOpen => true;
        public void Open() { }
        public void Close() { }

        public void Send(byte[] request)
        {
            // Both packets are raised synchronously inside Send, so both have arrived before the
            // caller begins waiting for its answer.
            PacketReceived?.Invoke(this, new byte[] { 1, 0, 0xFF, 0xF0, 0x00, 0x01, 0xAA });
            PacketReceived?.Invoke(this, new byte[] { 1, 0, 0xFF, 0xF0, 0x00, 0x01, 0xBB });
        }
    }
}
