/*
 * On start, reads the ports configuration once from the configuration service and hands that same
 * object to each registered consumer, finishing synchronously.
 */
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using MoreLinq;

namespace Ralrarex.Common.IoLink.Configuration
{
    public class PortsConfigurationProvider : IStartableComponent
    {
        private readonly IConfigurationService _configService;
        private readonly IEnumerable<IRequirePortsConfiguration> _requirePortsConfigurations;

        public PortsConfigurationProvider(IConfigurationService configService, 
            IEnumerable<IRequirePortsConfiguration> requirePortsConfigurations)
        {
            _configService = configService;
            _requirePortsConfigurations = requirePortsConfigurations;
        }

        public Task Start()
        {
            var config = _configService.GetConfig<PortsConfiguration>(null);

            // Consumers are called one after another in the order the injected sequence yields
            // them; an exception from one stops the rest.
            _requirePortsConfigurations.ForEach(r => r.SetPortsConfiguration(config));

            return Task.CompletedTask;
        }
    }
}
