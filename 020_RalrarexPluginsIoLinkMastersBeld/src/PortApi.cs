/*
 * Represents one port of the master, reusing the JSON port API and only changing how the port is
 * named.
 */
using Ralrarex.Common.IoLink.JsonIntegration;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

namespace Ralrarex.Plugins.IoLinkMasters.Belden
{
    public class PortApi : JsonPortApi
    {
        public PortApi(ISupportJsonPortApi master, int portIndex, PortMode portMode) : base(master, portIndex, portMode)
        {
        }

        /// <summary>
        /// Port index 3 becomes "X3".
        /// </summary>
        public override string PortName => $"X{PortIndex}";
    }
}
