/*
 * Ports from the shared JSON port base that differ only in naming: labels count from zero, so port
 * index 1 shows as X0 and index 8 shows as X7.
 */
using Ralrarex.Common.IoLink.JsonIntegration;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters.Scheduling;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.CMxxx
{
    public class PortApi : JsonPortApi
    {
        public PortApi(ISupportJsonPortApi master, int portIndex, PortMode portMode)
            : base(master, portIndex, portMode)
        {
            
        }

        public override string PortName => $"X{PortIndex - 1}";
    }
}
