/*
 * Chooses which ports to poll for state and which port to check for events, after being
 * initialized with each port's mode.
 */
using Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.Scheduling
{
    public interface IPortStateCheckScheduler
    {
        void Initialize(PortMode[] portModes);
        int GetNextEventCheckPort();
        int[] GetPortsToCheck(int portCountToCheck);
        void UpdatePort(int portIndex);
    }
}
