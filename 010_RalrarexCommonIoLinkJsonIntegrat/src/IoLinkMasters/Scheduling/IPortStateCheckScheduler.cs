/*
 * Set up with port modes, it picks ports to check and records completed checks.
 */
namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters.Scheduling;

public interface IPortStateCheckScheduler
{
    void Initialize(PortMode[] portModes);

    int GetNextEventCheckPort();

    int[] GetPortsToCheck(int portCountToCheck);

    void UpdatePort(int portIndex);
}
