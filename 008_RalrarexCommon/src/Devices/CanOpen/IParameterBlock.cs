/*
 * A named parameter block that reports how it saves and can restore, with asynchronous Store and
 * Restore.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.Devices.CanOpen;

public interface IParameterBlock
{
    string Name { get; }
    bool SavesAutonomously { get; }
    bool SavesOnCommand { get; }

    bool CanRestore { get; }

    Task Store();

    Task Restore();
}
