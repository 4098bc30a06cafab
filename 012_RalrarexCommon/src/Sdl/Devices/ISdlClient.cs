/*
 * Client contract for reading and writing data by numeric identifier and for starting, stopping
 * and querying routines with argument bytes, each in blocking and Task-based forms, plus a call to
 * enter an extended session.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.Sdl.Devices;

public interface ISdlClient
{
    byte[] ReadDataByIdentifier(int id);

    void WriteDataByIdentifier(int id, byte[] data);

    byte[] RoutineControlStart(int routineId, byte[] args);

    void RoutineControlStop(int routineId, byte[] args);

    byte[] RoutineControlRequestResults(int routineId, byte[] args);

    Task<byte[]> ReadDataByIdentifierAsync(int id);

    Task WriteDataByIdentifierAsync(int id, byte[] data);

    Task<byte[]> RoutineControlStartAsync(int routineId, byte[] args);

    Task RoutineControlStopAsync(int routineId, byte[] args);

    Task<byte[]> RoutineControlRequestResultsAsync(int routineId, byte[] args);

    void GotoExtendedSession();
}
