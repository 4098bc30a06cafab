/*
 * Wraps another service layer and keeps non-default diagnostic sessions alive by sending tester
 * present from one background task per target address. SessionControl starts that task for a
 * target when a non-default session is requested and stops it when the default session is
 * requested; EcuReset stops it after the reset. Most per-target requests first signal the target's
 * event, which restarts the task's 2000 ms wait, so a keep-alive goes out only after 2000 ms with
 * no traffic to that target. Dispose stops every task before disposing the wrapped layer.
 */
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Hardware;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Lorsavo.Sdl.SdlClientLibrary.Uds;

public class TesterPresentDecorator : IServiceLayer
{
    /// <summary>
    /// Idle time in milliseconds after which the background task sends a keep-alive to its target.
    /// </summary>
    private const int SessionTimeoutMs = 2000;

    /// <summary>
    /// Only used to log failed keep-alives from the background task; a null logger silences them.
    /// </summary>
    private readonly ICommunicationLogger? _logger;

    private readonly IServiceLayer _serviceLayer;

    /// <summary>
    /// Holds one handler per target address that has a running keep-alive task. Whether a key
    /// exists is what StartTesterPresent, StopTesterPresent and ResetSessionTimeout check before
    /// acting.
    /// </summary>
    private readonly Dictionary<ushort, TesterPresentHandler> _testerPresentHandlers = new Dictionary<ushort, TesterPresentHandler>();

    public uint RequestTimeoutMs
    {
        get
        {
            return _serviceLayer.RequestTimeoutMs;
        }
        set
        {
            _serviceLayer.RequestTimeoutMs = value;
        }
    }

    public uint P2ServerMs
    {
        get
        {
            return _serviceLayer.P2ServerMs;
        }
        set
        {
            _serviceLayer.P2ServerMs = value;
        }
    }

    public ICommunicationInterface CommunicationInterface => _serviceLayer.CommunicationInterface;

    public TesterPresentDecorator(IServiceLayer serviceLayer, ICommunicationLogger logger)
    {
        _serviceLayer = serviceLayer;
        _logger = logger;
    }

    public void Dispose()
    {
        // The keys are copied with ToList because StopTesterPresent removes entries, and removing
        // from the dictionary while enumerating its Keys directly would throw. Cancellation is
        // only signalled here; the tasks are not awaited.
        _testerPresentHandlers.Keys.ToList().ForEach(StopTesterPresent);
        _serviceLayer.Dispose();
    }

    public byte Start_Communication(ushort targetAddress)
    {
        return _serviceLayer.Start_Communication(targetAddress);
    }

    public ushort SessionControl(ushort targetAddress, DiagnosticSession requestedSession)
    {
        // The request is forwarded first. If it throws, no task is started or stopped. Requesting
        // a non-default session starts a task, and requesting Default stops it.
        ushort result = _serviceLayer.SessionControl(targetAddress, requestedSession);

        if (requestedSession == DiagnosticSession.Default)
        {
            StopTesterPresent(targetAddress);
        }
        else
        {
            StartTesterPresent(targetAddress);
        }

        return result;
    }

    public byte EcuReset(ushort targetAddress)
    {
        // Restarts the idle wait so the loop does not send a keep-alive in the middle of the
        // reset. StopTesterPresent runs only if the reset call returns without throwing.
        ResetSessionTimeout(targetAddress);
        byte result = _serviceLayer.EcuReset(targetAddress);
        StopTesterPresent(targetAddress);
        return result;
    }

    public byte EcuReset_Functional()
    {
        // Functional requests have no single target address, so no task's timer is restarted here.
        return _serviceLayer.EcuReset_Functional();
    }

    public byte[] SecurityAccess_RequestSeed(ushort targetAddress, byte securityLevel)
    {
        ResetSessionTimeout(targetAddress);
        return _serviceLayer.SecurityAccess_RequestSeed(targetAddress, securityLevel);
    }

    public void SecurityAccess_SendKey(ushort targetAddress, byte securityLevel, byte[] key)
    {
        ResetSessionTimeout(targetAddress);
        _serviceLayer.SecurityAccess_SendKey(targetAddress, securityLevel, key);
    }

    public byte[] ReadDataByIdentifier(ushort targetAddress, ushort identifier)
    {
        ResetSessionTimeout(targetAddress);
        return _serviceLayer.ReadDataByIdentifier(targetAddress, identifier);
    }

    public void WriteDataByIdentifier(ushort targetAddress, ushort identifier, byte[] data)
    {
        ResetSessionTimeout(targetAddress);
        _serviceLayer.WriteDataByIdentifier(targetAddress, identifier, data);
    }

    public byte RoutineControl_Start(ushort targetAddress, ushort routineId, byte[]? routineOptionRecord)
    {
        ResetSessionTimeout(targetAddress);
        return _serviceLayer.RoutineControl_Start(targetAddress, routineId, routineOptionRecord);
    }

    public byte RoutineControl_Stop(ushort targetAddress, ushort routineId, byte[]? routineOptionRecord)
    {
        ResetSessionTimeout(targetAddress);
        return _serviceLayer.RoutineControl_Stop(targetAddress, routineId, routineOptionRecord);
    }

    public byte[] RoutineControl_RequestResults(ushort targetAddress, ushort routineId)
    {
        ResetSessionTimeout(targetAddress);
        return _serviceLayer.RoutineControl_RequestResults(targetAddress, routineId);
    }

    public byte[] ReadMemoryByAddress(ushort targetAddress, byte selector, uint address, uint size)
    {
        ResetSessionTimeout(targetAddress);
        return _serviceLayer.ReadMemoryByAddress(targetAddress, selector, address, size);
    }

    public void WriteMemoryByAddress(ushort targetAddress, byte selector, uint address, uint size, byte[] data)
    {
        ResetSessionTimeout(targetAddress);
        _serviceLayer.WriteMemoryByAddress(targetAddress, selector, address, size, data);
    }

    public uint RequestUpload(ushort targetAddress, byte dataFormatIdentifier, byte selector, uint address, uint size)
    {
        ResetSessionTimeout(targetAddress);
        return _serviceLayer.RequestUpload(targetAddress, dataFormatIdentifier, selector, address, size);
    }

    public byte[] TransferData_Upload(ushort targetAddress, byte blockSequenceCounter)
    {
        ResetSessionTimeout(targetAddress);
        return _serviceLayer.TransferData_Upload(targetAddress, blockSequenceCounter);
    }

    public uint RequestDownload(ushort targetAddress, byte dataFormatIdentifier, byte selector, uint address, uint size)
    {
        ResetSessionTimeout(targetAddress);
        return _serviceLayer.RequestDownload(targetAddress, dataFormatIdentifier, selector, address, size);
    }

    public byte[] TransferData_Download(ushort targetAddress, byte blockSequenceCounter, byte[] data)
    {
        ResetSessionTimeout(targetAddress);
        return _serviceLayer.TransferData_Download(targetAddress, blockSequenceCounter, data);
    }

    public void DynamicallyDefineDataIdentifierByIdentifier(ushort targetAddress, ushort identifier, ushort sourceDataIdentifier, byte positionInSourceDataRecord, byte memorySize)
    {
        ResetSessionTimeout(targetAddress);
        _serviceLayer.DynamicallyDefineDataIdentifierByIdentifier(targetAddress, identifier, sourceDataIdentifier, positionInSourceDataRecord, memorySize);
    }

    public void DynamicallyDefineDataIdentifierByMemory(ushort targetAddress, ushort identifier, byte selector, ulong memoryAddress, uint memorySize)
    {
        ResetSessionTimeout(targetAddress);
        _serviceLayer.DynamicallyDefineDataIdentifierByMemory(targetAddress, identifier, selector, memoryAddress, memorySize);
    }

    public void ClearDynamicallyDefinedDataIdentifier(ushort targetAddress, ushort identifier)
    {
        ResetSessionTimeout(targetAddress);
        _serviceLayer.ClearDynamicallyDefinedDataIdentifier(targetAddress, identifier);
    }

    public void ClearAllDynamicallyDefinedDataIdentifiers(ushort targetAddress)
    {
        ResetSessionTimeout(targetAddress);
        _serviceLayer.ClearAllDynamicallyDefinedDataIdentifiers(targetAddress);
    }

    public void RequestTransferExit(ushort targetAddress)
    {
        ResetSessionTimeout(targetAddress);
        _serviceLayer.RequestTransferExit(targetAddress);
    }

    public void LinkControl_Verify(ushort targetAddress, byte baudRateIdentifier)
    {
        ResetSessionTimeout(targetAddress);
        _serviceLayer.LinkControl_Verify(targetAddress, baudRateIdentifier);
    }

    public Dictionary<ushort, bool> LinkControl_Verify_Functional(byte baudrateIdentifier)
    {
        return _serviceLayer.LinkControl_Verify_Functional(baudrateIdentifier);
    }

    public void LinkControl_Transition_Functional()
    {
        // Address 0x0000 is used as the key, so this has an effect only if a task was started for
        // target 0x0000.
        ResetSessionTimeout(0x0000);
        _serviceLayer.LinkControl_Transition_Functional();
    }

    public void TesterPresent(ushort targetAddress)
    {
        // The background loop also sends its keep-alives through this method, so each keep-alive
        // signals its own handler's event as well.
        ResetSessionTimeout(targetAddress);
        _serviceLayer.TesterPresent(targetAddress);
    }

    private void StartTesterPresent(ushort targetAddress)
    {
        // A second non-default session request for the same target keeps the existing task. For
        // example, Programming after Extended does not start a second loop.
        if (_testerPresentHandlers.ContainsKey(targetAddress))
        {
            return;
        }

        // The event starts unsignalled, so the first wait runs the full 2000 ms before the first
        // keep-alive. Each handler gets its own cancellation source, so stopping one target leaves
        // the others running.
        var tph = new TesterPresentHandler
        {
            TargetAddress = targetAddress,
            SessionTimeoutEvent = new AutoResetEvent(initialState: false),
            CancellationTokenSource = new CancellationTokenSource()
        };
        // The lambda captures tph, and the handler is added to the dictionary after the task has
        // been started.
        tph.TesterPresentTask = Task.Run(delegate
        {
            TesterPresentTask(tph);
        });
        _testerPresentHandlers.Add(targetAddress, tph);
    }

    private void StopTesterPresent(ushort targetAddress)
    {
        if (_testerPresentHandlers.ContainsKey(targetAddress))
        {
            // Cancel is set before the event so that the woken wait falls through to the loop
            // check, sees the cancellation and exits at once instead of waiting up to 2000 ms.
            // Removing the entry lets a later non-default session create a fresh handler.
            _testerPresentHandlers[targetAddress].CancellationTokenSource.Cancel();
            _testerPresentHandlers[targetAddress].SessionTimeoutEvent.Set();
            _testerPresentHandlers.Remove(targetAddress);
        }
    }

    private void TesterPresentTask(TesterPresentHandler testerPresentHandler)
    {
        // Cancellation is checked only between waits, so a stop takes effect after the current
        // wait or keep-alive call returns.
        while (!testerPresentHandler.CancellationTokenSource.Token.IsCancellationRequested)
        {
            // WaitOne returns true when traffic or a stop signals the event, and then nothing is
            // sent. It returns false after 2000 ms of silence, and a keep-alive is sent.
            if (!testerPresentHandler.SessionTimeoutEvent.WaitOne(SessionTimeoutMs))
            {
                try
                {
                    // This call sets this handler's own event, so the next WaitOne returns at
                    // once. The loop then starts a fresh 2000 ms wait, which gives roughly one
                    // keep-alive every 2000 ms while the target is idle.
                    TesterPresent(testerPresentHandler.TargetAddress);
                }
                catch (Exception ex)
                {
                    // The exception is swallowed so the loop keeps running and tries again after
                    // the next 2000 ms timeout.
                    _logger?.Warning(LogLayer.Uds, Direction.Initiated, "Error during sending tester present.", ex);
                }
            }
        }
    }

    private void ResetSessionTimeout(ushort targetAddress)
    {
        // Targets without a running task are skipped, so calls made in the default session do not
        // create state.
        if (_testerPresentHandlers.ContainsKey(targetAddress))
        {
            _testerPresentHandlers[targetAddress].SessionTimeoutEvent.Set();
        }
    }
    /// <summary>
    /// Bundles the per-target state shared between StartTesterPresent, StopTesterPresent,
    /// ResetSessionTimeout and the background loop. The loop reads the event, cancellation source
    /// and address from it.
    /// </summary>
    internal class TesterPresentHandler
    {
        public Task? TesterPresentTask { get; set; } = null;


        public AutoResetEvent? SessionTimeoutEvent { get; set; } = null;


        public CancellationTokenSource? CancellationTokenSource { get; set; } = null;


        public ushort TargetAddress { get; set; } = 0;

    }
}
