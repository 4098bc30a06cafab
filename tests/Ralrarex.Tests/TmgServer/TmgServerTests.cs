/*
 * Drives the TMG server process through its gRPC Iol client. The class fixture starts one server
 * and one channel for all tests in TmgServerTests, so server state carries over between them:
 * repeated Connect calls return the same master id, and only one test disconnects, on COM8, which
 * no other test uses. Each test reads a result code from the response and checks it, with 0
 * meaning success. TmgServerExitTests has no fixture, because each of its tests starts its own
 * server and makes it exit.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Xunit;

namespace Ralrarex.Tests.TmgServer
{
    /// <summary>
    /// One TMG server for the class; each test connects the master it uses (a second Connect with
    /// the same name gives the same id).
    /// </summary>
    public class TmgServerTests : IClassFixture<TmgServerProcess>
    {
        private readonly Iol.IolClient _client;

        public TmgServerTests(TmgServerProcess server)
        {
            // The first read of Client opens the fixture's channel and waits up to 30 seconds for
            // it to connect. Later reads wrap a new client around that same channel.
            _client = server.Client;
        }

        /// <summary>
        /// The Result field is used as the master id: a positive value is an id, and 0 is the
        /// refusal that UnknownMasterOrNameIsRefused checks.
        /// </summary>
        private int Connect(string name) => _client.Connect(new ConnectRequest { Name = name }).Result;

        [Fact]
        public void ListsTheMastersOfTheDll()
        {
            // The names come back in the order they appear in the process's COM3,COM7,COM8
            // environment list.
            Assert.Equal(new[] { "COM3", "COM7", "COM8" }, _client.GetMasters(new NoParameters()).Names);
        }

        [Fact]
        public void ConnectsAMasterAndReadsItsPortState()
        {
            var id = Connect("COM3");

            Assert.True(id > 0);
            Assert.Equal(id, Connect("COM3"));
            var state = _client.GetState(new GetStateRequest { MasterId = id, PortIndex = 0 });
            // Port 0 of a freshly connected master answers with result 0 and state 1.
            Assert.Equal((0, 1), (state.Result, state.State));
        }

        [Fact]
        public void NameWithASuffixFindsTheMasterAlreadyConnected()
        {
            var id = Connect("COM3");

            // Text after the port name, here " (USB)", still matches the COM3 master that is
            // already connected.
            Assert.Equal(id, Connect("COM3 (USB)"));
        }

        [Fact]
        public void UnknownMasterOrNameIsRefused()
        {
            // Neither name is among the listed masters, so both are refused with 0.
            Assert.Equal(0, Connect("USB3"));
            Assert.Equal(0, Connect("COM9"));
            Assert.Equal(-1, _client.GetState(new GetStateRequest { MasterId = 999 }).Result);
            Assert.Equal(-1, _client.ReadIndex(new ReadIndexRequest { MasterId = 999, Index = 16 }).Result);
            // GetMasterInfo has no result code, so an unknown id is checked as an empty default
            // response.
            Assert.Equal(new GetMasterInfoResponse(), _client.GetMasterInfo(new GetMasterInfoRequest { MasterId = 999 }));
        }

        [Fact]
        public void WrittenParameterIsReadBack()
        {
            var id = Connect("COM3");

            var write = _client.WriteIndex(new WriteIndexRequest { MasterId = id, Index = 24, SubIndex = 1, Data = ByteString.CopyFrom(1, 2, 3) });
            var read = _client.ReadIndex(new ReadIndexRequest { MasterId = id, Index = 24, SubIndex = 1 });
            // No test writes index 25, so reading it shows what the server returns for an
            // unwritten index.
            var notWritten = _client.ReadIndex(new ReadIndexRequest { MasterId = id, Index = 25 });

            Assert.Equal(0, write.Result);
            Assert.Equal(0, read.Result);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.Data.ToByteArray());
            Assert.Equal((4, 0x8011), (notWritten.Result, notWritten.Iolinkresult));
        }

        [Fact]
        public async Task ProcessDataOutIsSetAndReadBackInAndAsStream()
        {
            // On COM7, process data written as output is read back unchanged as input, marked
            // valid.
            var id = Connect("COM7");
            var data = new byte[] { 9, 8, 7, 6 };

            Assert.Equal(0, _client.SetProcessDataOut(new SetProcessDataOutRequest { MasterId = id, Data = ByteString.CopyFrom(data) }).Result);
            Assert.Equal(data, _client.GetProcessDataOut(new GetProcessDataOutRequest { MasterId = id }).ProcessData.ToByteArray());
            var input = _client.GetProcessDataIn(new GetProcessDataInRequest { MasterId = id });
            Assert.Equal((0, true), (input.Result, input.Valid));
            Assert.Equal(data, input.ProcessData.ToByteArray());
            using var cancel = new CancellationTokenSource();
            // The stream gets its own token, while MoveNext waits with None so that only the
            // explicit Cancel below ends the call after the first message.
            using var stream = _client.StreamProcessData(new GetProcessDataInRequest { MasterId = id }, cancellationToken: cancel.Token);
            Assert.True(await stream.ResponseStream.MoveNext(CancellationToken.None));
            Assert.Equal(data, stream.ResponseStream.Current.ProcessData.ToByteArray());
            cancel.Cancel();
        }

        [Fact]
        public void EventOfTheDeviceIsReadOnce()
        {
            var id = Connect("COM7");
            var events = new GetEventsRequest { MasterId = id, PortIndex = 0 };

            // The device sent the event it was given when its port came up.
            var read = _client.GetEvents(events);

            // The code and qualifier come from the process's COM7:0:F4:8CA0 setting: 0xF4 masked
            // with 0xC0, 0x30 and 0x07 gives the expected 0xC0, 0x30 and 4.
            Assert.Equal((0, 0x8CA0, 0xC0, 0x30, 4), (read.Result, read.Code, read.Mode, read.Type, read.Instance));
            // The event is consumed by the first read, so a second read gets -8 instead of 0.
            Assert.Equal(-8, _client.GetEvents(events).Result);
        }

        [Fact]
        public void DisconnectedMasterIsGoneAndCanBeConnectedAgain()
        {
            var id = Connect("COM8");

            _client.Disconnect(new DisconnectRequest { MasterId = id });

            Assert.Equal(-1, _client.GetState(new GetStateRequest { MasterId = id }).Result);
            // Reconnecting after Disconnect returns a new, larger id rather than the old one.
            Assert.True(Connect("COM8") > id);
        }

    }

    public class TmgServerExitTests
    {
        [Fact]
        public void PortInUseExitsWithCode3()
        {
            // Taken on both loopback addresses without port reuse, which gRPC would share.
            using var listener4 = new TcpListener(IPAddress.Loopback, 0);
            listener4.Start();
            var port = ((IPEndPoint)listener4.LocalEndpoint).Port;
            using var listener6 = new TcpListener(IPAddress.IPv6Loopback, port);
            listener6.Start();
            // The internal constructor forces the port that both listeners already hold.
            using var server = new TmgServerProcess(port);

            Assert.Equal(3, server.WaitForExitCode());
        }

        [Fact]
        public void CloseShutsTheServerDownWithExitCode0()
        {
            using var server = new TmgServerProcess();

            // Close over gRPC makes the server shut itself down.
            server.Client.Close(new Empty());

            Assert.Equal(0, server.WaitForExitCode());
        }
    }
}
