/*
 * Starts a server process found next to the plugin assembly, supervises it, and talks to it over
 * an insecure gRPC channel on localhost. Initialize loads the port, kills processes with the same
 * name, and starts the server. Only when that start succeeds does it launch a background monitor
 * and build the channel and client. The monitor restarts the server whenever it exits, moving to
 * the next port after a bind failure, and backs off after failed restarts. GetClient wraps the
 * shared gRPC client for each caller and tracks it until it is released, and disposal waits
 * briefly for those releases.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Logging;
using Grpc.Core;

namespace Ralrarex.Plugins.IoLinkMasters.Elnero
{
	public class ServerCoordinator : IServerCoordinator, IStartableComponent
	{
		private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<ServerCoordinator>.Create();

		private const bool HideConsoleWindow = true;
		private const int ExitCodeIoExceptionFailedToBindPort = 3;
		private const string Host = "localhost";
		private const int DefaultPort = 8889;
		private const int MonitorServerDelay = 100;
		private const int MonitorServerDeferredDelay = 1000;
		private const int MonitorMaximumRestartDelay = 600000;
		private const int MonitorMaximumNumberOfRestarts = 100;
		private const string ProcessName = "Ralrarex.Plugin.IoLinkMasters.ElneroServer";
		private static readonly string ProcessExeName = ProcessName + (OperatingSystem.IsWindows() ? ".exe" : "");


		private readonly IConfigurationService _configurationService;
		/// <summary>
		/// Holds wrappers from GetClient that have not been released yet. DisposeAsync waits for
		/// this list to empty before it closes the connection.
		/// </summary>
		private readonly List<IClientWrapper> _clientReferences = new List<IClientWrapper>();
		private int _port = DefaultPort;
		private Channel _channel;
		private Iol.IolClient _client;
		private int _failedRestarts;
		private Process _process;
		/// <summary>
		/// Set by DisposeAsync, which ends the monitor loop at its next check.
		/// </summary>
		private bool _shutDownInProgress;

		public ServerCoordinator(IConfigurationService configurationService)
		{
			_configurationService = configurationService;
		}

		public IClientWrapper GetClient()
		{
			// Stays null until Initialize has built the channel, so callers before start-up or
			// after a failed process start get null.
			if (_client == null)
			{
				return null;
			}

			// Each wrapper gets a new GUID string, and all of them share the one gRPC client.
			var client = new ClientWrapper( Guid.NewGuid().ToString(), _client);

			_clientReferences.Add(client);
			return client;
		}

		public void ReleaseClient(IClientWrapper client)
		{
			_clientReferences.Remove(client);
		}

		public void Dispose()
		{
			Logger.Debug("Dispose start...");
			// Blocks for at most 2000 ms. On timeout, Dispose returns while the shutdown task
			// keeps running.
			DisposeAsync().AsTask().Wait(2000);
			Logger.Debug("Dispose end");
		}

		public ValueTask DisposeAsync()
		{
			return new ValueTask(Task.Run(async () =>
			{
				_shutDownInProgress = true;

				// Polls every 100 ms at most 10 times, so clients that are never released delay
				// shutdown by about one second before it goes ahead anyway.
				for (int waitCount = 0;
					 _clientReferences.Any() && (waitCount < 10);
					 waitCount++)
				{
					await Task.Delay(MonitorServerDelay);
				}

				_client?.Close(new Google.Protobuf.WellKnownTypes.Empty());
				if (_channel != null)
				{
					await _channel.ShutdownAsync();
				}

				if (_process != null && !_process.HasExited)
				{
					_process.Kill();
				}
			}));
		}

		public void Initialize()
		{
			LoadConfiguration();

			KillRunningServers();

			// If the process fails to start, no monitor or channel is created and _client stays
			// null.
			if (TryStartServerProcess())
			{
				StartMonitoring();
				CreateClientChannel();
			}
		}

		public async Task Start()
		{
			// Moves Initialize, with its blocking file and process work, onto the thread pool.
			await Task.Run(Initialize).ConfigureAwait(false);
		}

		private void StartMonitoring()
		{
			Task.Run(() =>
			{
				try
				{
					MonitorServer();
				}
				catch (Exception exception)
				{
					Logger.Error("Monitoring of ELNERO server failed: " + exception.Message);
				}
			});
		}

		private bool TryStartServerProcess()
		{
			var assemblyFile = new FileInfo(typeof(ServerCoordinator).Assembly.Location);
			var elneroExeFileName = Path.Combine(assemblyFile.Directory.FullName, ProcessExeName);
			if (!File.Exists(elneroExeFileName))
			{
				Logger.Error($"Failed to start process ElneroServer.exe because file: \"{elneroExeFileName}\" not found.");
				return false;
			}
			var elneroProcess = new ProcessStartInfo(elneroExeFileName)
			{
				UseShellExecute = false
			};

			// The server gets the port and the legacy-folder flag as its arguments.
			// IncrementPortNumber rewrites the arguments in this same format.
			elneroProcess.Arguments = $"{_port} {PathConfiguration.UseLegacyAppDataFolder}";
			elneroProcess.WindowStyle = ProcessWindowStyle.Hidden;
			elneroProcess.RedirectStandardOutput = false;
			elneroProcess.RedirectStandardError = false;
			elneroProcess.CreateNoWindow = true;

			// Domain and Password stand only on Windows.
			if (OperatingSystem.IsWindows())
			{
				elneroProcess.Domain = null;
				elneroProcess.UserName = string.Empty;
				elneroProcess.Password = null;
			}

			try
			{
				_process = Process.Start(elneroProcess);
			}
			catch (Exception exception)
			{
				Logger.Error(exception, "Failed to start process ElneroServer.exe");
				return false;
			}

			return true;
		}

		private void LoadConfiguration()
		{
			try
			{
				_port = _configurationService.GetConfig<ServerConfiguration>().Port;
			}
			catch (Exception exception)
			{
				// failed to load configuration from config file, keep the default port.
				Logger.Error(exception, "Error loading configuration."); 
			}
		}

		private void CreateClientChannel()
		{
			try
			{
				// The old channel's shutdown is started but not awaited before the channel is
				// replaced.
				_channel?.ShutdownAsync();
				_channel = new Channel("localhost:" + _port, ChannelCredentials.Insecure);
				_client = new Iol.IolClient(_channel);
			}
			catch (Exception exception)
			{
				Logger.Error(exception, nameof(ServerCoordinator));
			}
		}

		/// <summary>
		/// Because this is async void, exceptions raised after the first await would not reach the
		/// catch in StartMonitoring, so the loop has its own catch.
		/// </summary>
		private async void MonitorServer()
		{
			int delayInMs = MonitorServerDelay;

			try
			{
			while (!_shutDownInProgress)
			{
				if (_process.HasExited)
				{
					if (_process.ExitCode == ExitCodeIoExceptionFailedToBindPort)
					{
						// failed to bind port - try again with different port number
						IncrementPortNumber();
					}

					Logger.Warning($"Process {ProcessName} has exited with code {_process.ExitCode}. Try to restart...");

					// ====== Restart ====== >
					bool started = _process.Start();

					// Waits one second before checking, so a process that dies soon after launch
					// counts as a failed restart.
					await Task.Delay(MonitorServerDeferredDelay);

					if (started && !_process.HasExited)
					{
						// everything is fine
						_failedRestarts = 0;
						delayInMs = MonitorServerDelay;

						Logger.Warning($"Restart of process {_process.ProcessName} was successful.");
					}
					else
					{
						// restart failed
						_failedRestarts++;

						// After a failed restart, the next check waits for the back-off delay; a
						// successful restart resets it to 100 ms.
						delayInMs = CalculateRestartDelay(_failedRestarts);

						Logger.Warning($"Restart of process {_process.StartInfo.FileName} failed ({_failedRestarts}).");
					}
					// <===================
				}
				
				await Task.Delay(delayInMs);
			}
			}
			catch (Exception exception)
			{
				Logger.Error("Monitoring of ELNERO server failed: " + exception.Message);
			}
		}

		private void IncrementPortNumber()
		{
			// The port has no upper bound. Each bind failure moves to the next number and saves
			// it, so later runs start from that port.
			_port++;

			if (_process != null)
			{
				_process.StartInfo.Arguments = $"{_port} {PathConfiguration.UseLegacyAppDataFolder}";
			}

			// Save new port in configuration
			try
			{
				_configurationService.SetConfig(new ServerConfiguration { Port = _port } );
			}
			catch (Exception exception)
			{
				Logger.Error(exception, "Error saving configuration."); 
			}

			// Create new client connection
			CreateClientChannel();
		}

		private static void KillRunningServers()
		{
			// Matches by process name only, so every process with this name is killed, not just
			// ones this coordinator started.
			Process[] runningProcesses = Process.GetProcessesByName(ProcessName);

			foreach (Process process in runningProcesses) // there should be just one or none at all...
			{
				// kill orphaned instances
				try
				{
					process.Kill();
				}
				catch (Exception exception)
				{
					Logger.Error($"Failed to kill orphaned ELNERO server process with process id {process.Id}: {exception.Message}");
				}
			}
		}

		/// <summary>
		/// Quadratic back-off. One failure gives 1000 ms, three give 9000 ms, and 24 give 576000
		/// ms. From 25 failures on, the 600000 ms cap applies.
		/// </summary>
		private static int CalculateRestartDelay(int numberOfFailedRestarts)
		{
			// Past 100 failures the cap is returned directly, before the squared product could
			// overflow int.
			if (numberOfFailedRestarts > MonitorMaximumNumberOfRestarts)
			{
				return MonitorMaximumRestartDelay;
			}

			return Math.Min(MonitorServerDeferredDelay * (int)Math.Pow(numberOfFailedRestarts, 2), MonitorMaximumRestartDelay);
		}
	}
}
