using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Grpc.Core;

namespace Ralrarex.Tests.TmgServer
{
    /// <summary>
    /// Runs the TMG server's Program as `dotnet Ralrarex.Plugin.IoLinkMasters.ElneroServer.dll PORT` on a
    /// free loopback port, over the DLL stand-in with the masters COM3, COM7 and COM8 (the device
    /// on COM7's first port sends the event 0x8CA0, qualifier 0xF4), and gives an Iol client to
    /// it. Dispose ends the process if it still runs.
    /// </summary>
    public sealed class TmgServerProcess : IDisposable
    {
        private readonly string _dataFolder = Directory.CreateTempSubdirectory("tmg").FullName;
        private Channel _channel;

        public TmgServerProcess() : this(FreePort())
        {
        }

        internal TmgServerProcess(int port)
        {
            Port = port;
            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                ArgumentList = { Path.Combine(AppContext.BaseDirectory, "Ralrarex.Plugin.IoLinkMasters.ElneroServer.dll"), port.ToString() },
                RedirectStandardOutput = true,
                Environment = { ["TMGIOLUSBIF20_STUB_PORTS"] = "COM3,COM7,COM8", ["TMGIOLUSBIF20_STUB_EVENTS"] = "COM7:0:F4:8CA0", ["XDG_DATA_HOME"] = _dataFolder }
            };
            Process = Process.Start(start);
            Process.BeginOutputReadLine();
        }

        public int Port { get; }
        public Process Process { get; }

        public Iol.IolClient Client
        {
            get
            {
                if (_channel == null)
                {
                    _channel = new Channel("localhost", Port, ChannelCredentials.Insecure);
                    _channel.ConnectAsync(DateTime.UtcNow.AddSeconds(30)).Wait();
                }

                return new Iol.IolClient(_channel);
            }
        }

        public int WaitForExitCode()
        {
            if (!Process.WaitForExit(30000)) throw new TimeoutException("The TMG server did not exit.");
            return Process.ExitCode;
        }

        public void Dispose()
        {
            _channel?.ShutdownAsync().Wait();
            if (!Process.HasExited)
            {
                Process.Kill(true);
                Process.WaitForExit();
            }

            Directory.Delete(_dataFolder, true);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
