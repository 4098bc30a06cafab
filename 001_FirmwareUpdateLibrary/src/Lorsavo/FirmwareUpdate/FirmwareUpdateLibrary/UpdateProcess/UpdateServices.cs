/*
 * Drives a device over a UDS-style service layer, addressing each device by node id. The layer is
 * built lazily by the factory in Connect and dropped in Disconnect. Every other method
 * dereferences it with the null-forgiving operator, so Connect must come first. The services cover
 * session switching, reset, reading and writing data identifiers, a coordinated baudrate change,
 * seed/key security access and the flash steps. The flash steps are erase (routine 0x0001), verify
 * (routine 0x0005) and a block-wise download, and erase and verify poll for their results against
 * stopwatch deadlines.
 */
namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    using System.Linq;
    using System.Text;
    using Lorsavo.Common.Client;
    using Lorsavo.Sdl.SdlClientLibrary;
    using Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;
    using Lorsavo.Sdl.SdlClientLibrary.Uds;
    using Lorsavo.Sdl.SdlClientLibrary.Utils;

    public class UpdateServices : IUpdateServices
    {
        // State
        private readonly ServiceLayerFactory serviceLayerFactory;
        /// <summary>
        /// Null before Connect and after Disconnect. Calling a service while it is null throws
        /// NullReferenceException.
        /// </summary>
        private IServiceLayer? serviceLayer;

        public UpdateServices(ServiceLayerFactory serviceLayerFactory)
        {
            this.serviceLayerFactory = serviceLayerFactory;
        }

        #region Basic Update Services
        // Basic services availabe for all target implementations
        public void Connect()
        {
            // Repeated calls keep the existing layer, so Connect can be called more than once
            // without building a second connection.
            if (this.serviceLayer is null)
            {
                this.serviceLayer = this.serviceLayerFactory.Build();
            }
        }

        /// <summary>
        /// Safe to call without a prior Connect: disposal is skipped when the layer is null or not
        /// IDisposable, but the factory's Close is still called each time.
        /// </summary>
        public void Disconnect()
        {
            (this.serviceLayer as IDisposable)?.Dispose();
            this.serviceLayer = null;

            this.serviceLayerFactory.Close();
        }
        #endregion

        #region Diagnostic Services
        // Services to handle the UDS Diagnostic Client
        public void SwitchToBootLoader(int target)
        {
            // The response is discarded; success is only signalled by the call returning without
            // an exception.
            _ = this.serviceLayer!.SessionControl(
                nodeId: (ushort)target,
                session: DiagnosticSession.Bootloader);
        }

        public void SwitchToApplication(int target)
        {
            _ = this.serviceLayer!.SessionControl(
                nodeId: (ushort)target,
                session: DiagnosticSession.Application);
        }

        public void EcuReset(int target)
        {
            // Node id 0 selects the functional reset call instead of addressing a single node.
            if (target == 0)
            {
                this.serviceLayer!.EcuReset_Functional();
            }
            else
            {
                this.serviceLayer!.EcuReset(
                    nodeId: (ushort)target);
            }
        }

        public DiagnosticSession ReadCurrentSession(int target)
        {
            byte[] response = this.serviceLayer!.ReadDataByIdentifier(
                nodeId: (ushort)target,
                identifier: CommonDataIdentifier.ActiveDiagnosticSession);

            // The session is read from the byte at index 1 of the response. A response shorter
            // than two bytes throws IndexOutOfRangeException.
            return (DiagnosticSession)response[1];
        }
        #endregion

        #region Identifier Services
        public byte[] ReadIdentifier(int target, ushort id)
        {
            byte[]? response = this.serviceLayer!.ReadDataByIdentifier(
                nodeId: (ushort)target,
                identifier: id);

            // Returned unchanged, including null if the layer returns none.
            return response;
        }

        public void WriteIdentifier(int target, ushort id, byte[] value)
        {
            this.serviceLayer!.WriteDataByIdentifier(
                nodeId: (ushort)target,
                identifier: id,
                data: value
                );
        }

        #endregion

        #region Link Control Services
        /// <summary>
        /// Order matters here. First every node confirms the new rate, then the bus transition is
        /// requested, and only at the end is the local interface switched. Until that last step,
        /// all requests still go out at the old rate.
        /// </summary>
        public void ChangeBaudrate(int[] targets, int baudrateInBitsPerSeconds)
        {
            // Only 19200, 115200 and 921600 are accepted. Any other value throws ArgumentException
            // before anything is sent.
            UartBaudrate baudrate = this.ParseBaudrate(baudrateInBitsPerSeconds);

            Dictionary<ushort, bool> result = this.serviceLayer!.LinkControl_Verify_Functional(
                (byte)baudrate);

            // Fails if a requested target gave no answer, or if any answering node reported false,
            // even one not listed in targets. Example: targets {1, 2} and result {1: true} throws,
            // listing node 2 as "no response" and node 1 as "True".
            if (targets.Any(t => !result.ContainsKey((ushort)t)) || result.Values.Any(
                    b => b == false))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine($"Baudrate {baudrateInBitsPerSeconds} not supported by following Bootloaders:");
                foreach (int t in targets.Where(t => !result.ContainsKey((ushort)t)))
                {
                    sb.AppendLine($"\tNodeId: {t}\tSupported: no response");
                }
                foreach (KeyValuePair<ushort, bool> res in result)
                {
                    sb.AppendLine($"\tNodeId: {res.Key}\tSupported: {res.Value}");
                }
                throw new InvalidOperationException(sb.ToString());
            }

            // The two 20 ms pauses surround a read of the boot software identification at node id
            // 0, whose result is discarded. The local rate changes only after that read.
            this.serviceLayer!.LinkControl_Transition_Functional();
            System.Threading.Thread.Sleep(20);
            this.serviceLayer.ReadDataByIdentifier(0, CommonDataIdentifier.BootSoftwareIdentification);
            System.Threading.Thread.Sleep(20);

            this.serviceLayer.CommunicationInterface.ChangeBaudrate(baudrateInBitsPerSeconds);
        }

        /// <summary>
        /// Maps a bit rate in bits per second to the enum value whose byte is sent in the verify
        /// request.
        /// </summary>
        private UartBaudrate ParseBaudrate(int bitsPerSecond) =>
            bitsPerSecond switch
            {
                19200 => UartBaudrate.B_19_200,
                115200 => UartBaudrate.B_115_200,
                921600 => UartBaudrate.B_921_600,
                _ => throw new ArgumentException($"Baudrate: {bitsPerSecond}"),
            };
        #endregion

        #region Security Services
        public byte[] GetSeed(int target, byte securityLevel)
        {
            byte[]? response = this.serviceLayer!.SecurityAccess_RequestSeed(
                nodeId: (ushort)target,
                securityLevel: securityLevel);

            return response;
        }

        public void SendKey(int target, byte securityLevel, byte[] key)
        {
            this.serviceLayer!.SecurityAccess_SendKey(
                nodeId: (ushort)target,
                securityLevel: securityLevel,
                key: key);
        }
        #endregion

        #region Flashdriver Write Procedure
        public void EraseMemory(int target, byte selector, uint address, uint size, bool eraseIsBlocking = false)
        {
            // The erase option record is the selector byte, followed by the address and then the
            // size, each in big-endian byte order.
            IBitConverter c = new BigEndianConverter();
            List<byte> payload = [];
            payload.Add(selector);
            payload.AddRange(c.GetBytes(address));
            payload.AddRange(c.GetBytes(size));

            // In blocking mode the start request itself waits until the erase is done, so both
            // timeouts are raised to 3000 ms for this call only.
            if (eraseIsBlocking)
            {
                IStopwatch stopwatch = new Stopwatch();
                stopwatch.Start();

                // The previous values are saved so the finally block can restore them whether the
                // erase succeeds, times out or is refused.
                uint oldP2SeverMs = this.serviceLayer!.P2ServerMs;
                uint oldRequestTimeoutMs = this.serviceLayer.RequestTimeoutMs;

                // Increase waiting time
                this.serviceLayer.P2ServerMs = 3000;
                this.serviceLayer.RequestTimeoutMs = 3000;

                try
                {
                    // Request Routine Start from Flash Driver, which lasts max 25000ms
                    this.serviceLayer.RoutineControl_Start(
                        nodeId: (ushort)target,
                        routineIdentifier: 0x0001,
                        routineControlOptionRecord: [.. payload]);
                }
                catch (TimeoutException)
                {
                    StringBuilder reportBuilder = new StringBuilder(@"Timeout.");
                    reportBuilder.AppendLine($"Observed Elapsed Time: {stopwatch.ElapsedMilliseconds}");
                    // Catch blocks run before finally, so this still reports the raised 3000 ms
                    // rather than the restored value.
                    reportBuilder.AppendLine($"Expected Elapsed Time: {this.serviceLayer.RequestTimeoutMs}");
                    Console.WriteLine(reportBuilder.ToString());
                    // The console report is extra output only; the original exception still
                    // reaches the caller.
                    throw;
                }
                catch (ServiceException e)
                {
                    StringBuilder reportBuilder = new StringBuilder(@"Negative Response.");
                    reportBuilder.AppendLine($"NRC: {e.Nrc}");
                    reportBuilder.AppendLine($"Memory Selector: {selector}");
                    reportBuilder.AppendLine($"Memory Address: 0x{address:X8}");
                    Console.WriteLine(reportBuilder.ToString());
                    throw;
                }
                finally
                {
                    this.serviceLayer.P2ServerMs = oldP2SeverMs;
                    this.serviceLayer.RequestTimeoutMs = oldRequestTimeoutMs;
                }
            }
            else
            {
                // In non-blocking mode the start request returns at once, and completion is found
                // by polling the routine results.
                IStopwatch stopwatch = new Stopwatch();
                stopwatch.Start();

                this.serviceLayer!.RoutineControl_Start(
                    nodeId: (ushort)target,
                    routineIdentifier: 0x0001,
                    routineControlOptionRecord: [.. payload]);

                // A non-blocking erase is polled every 200 ms for up to 25 s. Timeouts on a poll
                // are swallowed and polling continues. If the time runs out, a TimeoutException
                // is thrown.
                bool eraseFinished = false;
                while (stopwatch.ElapsedMilliseconds < 25_000)
                {
                    // The sleep comes before each poll, so the first results request is sent about
                    // 200 ms after the start.
                    System.Threading.Thread.Sleep(200);
                    try
                    {
                        byte[] response = this.serviceLayer.RoutineControl_RequestResults(
                            nodeId: (ushort)target,
                            routineIdentifier: 0x0001);

                        // A non-zero status byte at index 1 ends polling. The
                        // InvalidOperationException is not caught by either catch below, so it
                        // goes straight to the caller.
                        if (response[1] != 0)
                        {
                            throw new InvalidOperationException($"Routine failed: 0x{response[1]:X2}");
                        }

                        eraseFinished = true;
                        break;
                    }
                    catch (ServiceException e)
                    {
                        StringBuilder reportBuilder = new StringBuilder(@"Negative Response.");
                        reportBuilder.AppendLine($"NRC: {e.Nrc}");
                        reportBuilder.AppendLine($"Memory Selector: {selector}");
                        reportBuilder.AppendLine($"Memory Address: 0x{address:X8}");
                        Console.WriteLine(reportBuilder.ToString());
                        throw;
                    }
                    catch (TimeoutException)
                    {
                    }
                }

                if (!eraseFinished)
                {
                    throw new TimeoutException($"Erase did not finish within 25000ms.");
                }
            }
        }

        /// <summary>
        /// Starts routine 0x0005, then polls its results every 200 ms. A ConditionsNotCorrect
        /// negative response means "not finished yet", and any other negative response is rethrown.
        /// The outer loop body always returns or throws, so the start request is sent once. The
        /// inner 5000 ms limit uses the same stopwatch, so it counts from before that request.
        /// </summary>
        public void VerifyMemory(int target)
        {
            IStopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            while (stopwatch.ElapsedMilliseconds < 2_000)
            {
                this.serviceLayer!.RoutineControl_Start(
                    nodeId: (ushort)target,
                    routineIdentifier: 0x0005,
                    routineControlOptionRecord: []);

                bool verified = false;
                while (stopwatch.ElapsedMilliseconds < 5_000)
                {
                    System.Threading.Thread.Sleep(200);
                    try
                    {
                        // The result bytes are not inspected: a call that returns without an
                        // exception counts as verified.
                        this.serviceLayer.RoutineControl_RequestResults(
                            nodeId: (ushort)target,
                            routineIdentifier: 0x0005);
                    }
                    catch (ServiceException e)
                    {
                        if (e.Nrc == NegativeResponseCode.ConditionsNotCorrect)
                        {
                            continue;
                        }

                        throw;
                    }

                    verified = true;
                    break;
                }

                if (!verified)
                {
                    throw new TimeoutException($"Verify did not finish within 5000ms.");
                }

                return;
            }
        }

        /// <summary>
        /// Opens a download with RequestDownload, sends the data in consecutive TransferData
        /// blocks, then closes the download with RequestTransferExit.
        /// </summary>
        public void DownloadMemory(int target, byte selector, uint address, byte[] data)
        {
            System.Diagnostics.Stopwatch swTotal = System.Diagnostics.Stopwatch.StartNew();

            byte dataformat_identifier = 1; // uncompressed
            // The block size used is the value returned by RequestDownload minus 5. A returned
            // value of 5 gives 0, and the modulo below then throws DivideByZeroException.
            uint block_size = this.serviceLayer!.RequestDownload(
                                  nodeId: (ushort)target,
                                  dataformat_identifier: dataformat_identifier,
                                  memory_select: selector,
                                  memory_address: address,
                                  memory_size: (uint)data.Length)
                              - 5;

            bool packagesCanBeFilledEntirely = data.Length % block_size == 0;
            // This is ceiling division. Example: block_size 256 and 1000 bytes gives 1000 % 256 =
            // 232, so 3 + 1 = 4 blocks of 256, 256, 256 and 232 bytes. Empty data gives zero
            // blocks, and the transfer exit is still sent.
            long numDataBlocks = (data.Length / block_size) + (packagesCanBeFilledEntirely ? 0 : 1);

            for (long i = 1; i <= numDataBlocks; i++)
            {
                // Block i starts at byte offset (i - 1) * block_size. Take returns fewer bytes for
                // the last, partial block.
                byte[] block = data
                    .Skip((int)(((i - 1) * block_size) / sizeof(byte)))
                    .Take((int)block_size)
                    .ToArray();

                this.serviceLayer.TransferData_Download(
                    nodeId: (ushort)target,
                    blockSequenceCounter: (byte)(i % 256),
                    data: block);
            }

            // Sent only after every block is transferred. An exception during a block skips it,
            // leaving the download open on the device.
            this.serviceLayer.RequestTransferExit(
                nodeId: (ushort)target);

            swTotal.Stop();
            Console.WriteLine($"Download of {data.Length} Bytes done in {swTotal.ElapsedMilliseconds}ms.");
        }
        #endregion
    }
}
