using System.Threading.Tasks;
using Lorsavo.Sdl.SdlClientLibrary.Uds;

namespace Ralrarex.Common.Sdl.Devices;

/// <summary>
/// The services of one SDL node, run through the service layer of the SDL client library.
/// </summary>
public class SdlClient : ISdlClient
{
    private readonly IServiceLayer _serviceLayer;
    private readonly ushort _nodeId;

    public SdlClient(IServiceLayer serviceLayer, ushort nodeId)
    {
        _serviceLayer = serviceLayer;
        _nodeId = nodeId;
    }

    public byte[] ReadDataByIdentifier(int id) => _serviceLayer.ReadDataByIdentifier(_nodeId, (ushort)id);

    public void WriteDataByIdentifier(int id, byte[] data) => _serviceLayer.WriteDataByIdentifier(_nodeId, (ushort)id, data);

    /// <summary>
    /// The routine's info byte that the device answers the start with.
    /// </summary>
    public byte[] RoutineControlStart(int routineId, byte[] args) => new[] { _serviceLayer.RoutineControl_Start(_nodeId, (ushort)routineId, args) };

    public void RoutineControlStop(int routineId, byte[] args) => _serviceLayer.RoutineControl_Stop(_nodeId, (ushort)routineId, args);

    /// <summary>
    /// The results request takes no options: the arguments are not sent.
    /// </summary>
    public byte[] RoutineControlRequestResults(int routineId, byte[] args) => _serviceLayer.RoutineControl_RequestResults(_nodeId, (ushort)routineId);

    public Task<byte[]> ReadDataByIdentifierAsync(int id) => Task.Run(() => ReadDataByIdentifier(id));

    public Task WriteDataByIdentifierAsync(int id, byte[] data) => Task.Run(() => WriteDataByIdentifier(id, data));

    public Task<byte[]> RoutineControlStartAsync(int routineId, byte[] args) => Task.Run(() => RoutineControlStart(routineId, args));

    public Task RoutineControlStopAsync(int routineId, byte[] args) => Task.Run(() => RoutineControlStop(routineId, args));

    public Task<byte[]> RoutineControlRequestResultsAsync(int routineId, byte[] args) => Task.Run(() => RoutineControlRequestResults(routineId, args));

    public void GotoExtendedSession() => _serviceLayer.SessionControl(_nodeId, DiagnosticSession.ExtendedDiagnostic);
}
