/*
 * Hosts the gRPC Iol service on localhost over an insecure port and keeps the process alive until
 * shutdown is requested. Main reads an optional port and legacy-app-data flag from the arguments,
 * sets up logging, and starts the server with a TmgProxy that is handed Shutdown as its callback.
 * Main then blocks on the shared AutoResetEvent; Shutdown stops the server held in the static
 * field and signals the event. After that, Main disposes the proxy and exits with a code that
 * reflects any startup failure.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Logging;
using Grpc.Core;
using log4net.Core;

namespace Ralrarex.Plugin.IoLinkMasters.TmgServer;

class Program
{
    private const int ExitCodeGeneralException = 1;
    private const int ExitCodeIoException = 2;
    private const int ExitCodeIoExceptionFailedToBindPort = 3;
    private const string Host = "localhost";
    private const int DefaultPort = 8889;
    private static Server _server;
    private static readonly ILogger Logger = Ralrarex.Plugin.IoLinkMasters.TmgServer.Logger<Program>.Create();

    private static readonly AutoResetEvent AutoResetEvent = new AutoResetEvent(false);

    private static void Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var port = DefaultPort;
        string portInfoMessage;
        if (args.Length > 0)
        {
            if (int.TryParse(args[0], out port))
            {
                portInfoMessage = $"Using port {port}.";
            }
            else
            {
                // int.TryParse leaves port at 0 when parsing fails, so the default has to be
                // restored here; for example, "abc" would otherwise ask the server for port 0.
                port = DefaultPort;
                portInfoMessage = $"Error parsing port number {args[0]}, using default port {port}.";
            }
        }
        else
        {
            portInfoMessage = $"No port specified, using default port {port}.";
        }

        var useLegacyAppData = false;
        string legacyInfoMessage = null;
        if (args.Length > 1)
        {
            // A value that fails to parse leaves useLegacyAppData false, so only a second argument
            // such as "true" or "True" switches to the legacy folder.
            if (bool.TryParse(args[1], out useLegacyAppData))
            {
                if (useLegacyAppData)
                {
                    legacyInfoMessage = "Use legacyAppData";
                }
            }
            else
            {
                legacyInfoMessage = $"Error parsing useLegacyAppData {args[1]}, using new appdata path.";
            }
        }

        PathConfiguration.UseLegacyAppDataFolder = useLegacyAppData;

        /* LOGGER INIT */
        LogConfiguration.Configure(Level.Info, "'tmgserverlog-'yyyyMMdd'.xlog'", "");

        /* SOFTWARE INFO */
        var appInfo = new SoftwareInfo();

        Logger.Info("Starting up ...");
        Logger.Info(appInfo.Copyright ?? "");
        Logger.Info(portInfoMessage);
        // This is null when no second argument was given or it parsed to false, so nothing extra
        // is logged in those cases.
        if (legacyInfoMessage != null)
        {
            Logger.Info(legacyInfoMessage);
        }

        var exitCode = 0;
        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        var proxy = new TmgProxy(Shutdown);
        try
        {
            var server = new Server()
            {
                Services = {Iol.BindService(proxy)},
                Ports = {new ServerPort(Host, port, ServerCredentials.Insecure)}
            };
            _server = server;
            _server.Start();

            // Blocks until Shutdown's continuation sets the event once the server has finished
            // shutting down.
            AutoResetEvent.WaitOne();
            proxy.Dispose();
        }
        catch (IOException ex)
        {
            // A bind failure is told apart from other I/O errors only by this message prefix,
            // which gives exit code 3 instead of 2; exit code 0 remains for a normal shutdown.
            if (ex.Message.StartsWith("Failed to bind port"))
            {
                exitCode = ExitCodeIoExceptionFailedToBindPort;
            }
            else
            {
                exitCode = ExitCodeIoException;
            }

            Logger.Error(ex, "Unable to create server");
        }
        catch (Exception ex)
        {
            exitCode = ExitCodeGeneralException;
            Logger.Error(ex, "Unable to create server");
        }

        Logger.Info("Shutting down ...");
        Environment.Exit(exitCode);
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        var builder = new StringBuilder();
        // ExceptionObject is typed as object, so a value that is not an Exception falls back to
        // the event args' own text.
        if (e.ExceptionObject is Exception exception)
        {
            builder.AppendLine($"{exception.Message}");
            if (exception.InnerException != null)
            {
                builder.AppendLine($"{exception.InnerException.Message}");
            }

            Logger.Fatal(exception, builder.ToString());
        }
        else
        {
            Logger.Fatal(e.ToString());
        }
    }

    private static void Shutdown()
    {
        // ContinueWith runs whether the shutdown succeeds or faults, so the waiting Main thread is
        // released either way; _server must already be assigned, which Main does before starting
        // the server.
        _server.ShutdownAsync().ContinueWith(task => { AutoResetEvent.Set(); });
    }
}
