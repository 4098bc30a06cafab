/*
 * Enters the bootloader by building a short-lived client from the factory, asking for the
 * programming session at the target address, then disposing the client and closing the adapter.
 */
using Lorsavo.Common;
using Lorsavo.Sdl.SdlClientLibrary;
using Lorsavo.Sdl.SdlClientLibrary.Uds;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;

public class SessionChangeBootloaderEntryStrategy: IBootLoaderEntryStrategy
{
    private readonly IAdapter _adapter;
    private readonly ServiceLayerFactory _serviceLayerFactory;
    private readonly ushort _targetAddress;
    
    public SessionChangeBootloaderEntryStrategy(IAdapter adapter, ServiceLayerFactory serviceLayerFactory, ushort targetAddress)
    {
        _adapter = adapter;
        _serviceLayerFactory = serviceLayerFactory;
        _targetAddress = targetAddress;
    }
    public void EnterBootLoader()
    {
        using (var sdl = _serviceLayerFactory.Build())
        {
            // Entry into the bootloader rests on a request for the programming diagnostic session sent
            // to the target address.
            sdl.SessionControl(_targetAddress, DiagnosticSession.Programming);
        }
        // Runs after the using block has disposed the client; if SessionControl throws, the client
        // is still disposed but this close is skipped.
        _adapter.Close();
    }
}
