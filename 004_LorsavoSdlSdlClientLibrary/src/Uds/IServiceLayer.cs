/*
 * Diagnostic service contract with one method per UDS service. Physically addressed calls take a
 * 16-bit target address, while the _Functional variants take none. Some return response data or a
 * status byte and others return nothing. Timeouts are in milliseconds, and CommunicationInterface
 * gives access to baud-rate changes and reset of the hardware beneath.
 */
using Lorsavo.Sdl.SdlClientLibrary.Hardware;
using System;
using System.Collections.Generic;

namespace Lorsavo.Sdl.SdlClientLibrary.Uds;

public interface IServiceLayer : IDisposable
{
    uint RequestTimeoutMs { get; set; }
    uint P2ServerMs { get; set; }

    ICommunicationInterface CommunicationInterface { get; }
    ushort SessionControl(ushort targetAddress, DiagnosticSession requestedSession);
    byte EcuReset(ushort targetAddress);
    byte EcuReset_Functional();
    /// <summary>
    /// The seed returned by SecurityAccess_RequestSeed is the input for the key passed to
    /// SecurityAccess_SendKey at the same security level.
    /// </summary>
    byte[] SecurityAccess_RequestSeed(ushort targetAddress, byte securityLevel);
    void SecurityAccess_SendKey(ushort targetAddress, byte securityLevel, byte[] key);
    byte[] ReadDataByIdentifier(ushort targetAddress, ushort identifier);
    void WriteDataByIdentifier(ushort targetAddress, ushort identifier, byte[] data);
    byte RoutineControl_Start(ushort targetAddress, ushort routineId, byte[] routineOptionRecord);
    byte RoutineControl_Stop(ushort targetAddress, ushort routineId, byte[] routineOptionRecord);
    byte[] RoutineControl_RequestResults(ushort targetAddress, ushort routineId);
    byte[] ReadMemoryByAddress(ushort targetAddress, byte selector, uint address, uint size);
    void WriteMemoryByAddress(ushort targetAddress, byte selector, uint address, uint size, byte[] data);
    /// <summary>
    /// RequestUpload and RequestDownload open a transfer that continues with TransferData calls
    /// carrying a block sequence counter and ends with RequestTransferExit.
    /// </summary>
    uint RequestUpload(ushort targetAddress, byte dataFormatIdentifier, byte selector, uint address, uint size);
    byte[] TransferData_Upload(ushort targetAddress, byte blockSequenceCounter);

    uint RequestDownload(ushort targetAddress, byte dataFormatIdentifier, byte selector, uint address, uint size);
    byte[] TransferData_Download(ushort targetAddress, byte blockSequenceCounter, byte[] data);
    void DynamicallyDefineDataIdentifierByIdentifier(ushort targetAddress, ushort identifier, ushort sourceDataIdentifier, byte positionInSourceDataRecord, byte memorySize);
    void DynamicallyDefineDataIdentifierByMemory(ushort targetAddress, ushort identifier, byte selector, ulong memoryAddress, uint memorySize);

    void ClearDynamicallyDefinedDataIdentifier(ushort targetAddress, ushort identifier);
    void ClearAllDynamicallyDefinedDataIdentifiers(ushort targetAddress);
    void RequestTransferExit(ushort targetAddress);
    /// <summary>
    /// Baud-rate switching is verify first, then transition; the functional verify returns a
    /// ushort-keyed map of boolean results.
    /// </summary>
    void LinkControl_Verify(ushort targetAddress, byte baudRateIdentifier);
    Dictionary<ushort, bool> LinkControl_Verify_Functional(byte baudrateIdentifier);
    void LinkControl_Transition_Functional();

    void TesterPresent(ushort targetAddress);

    /// <summary>
    /// If this Communication Control Type is not supported on an ECU, the Start_Communication will return an error
    /// </summary>
    byte Start_Communication(ushort targetAddress);
}
