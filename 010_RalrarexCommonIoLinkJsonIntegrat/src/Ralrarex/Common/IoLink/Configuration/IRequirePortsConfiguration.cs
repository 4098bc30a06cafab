/*
 * Implemented by components that receive the ports configuration at start.
 */
namespace Ralrarex.Common.IoLink.Configuration
{
    public interface IRequirePortsConfiguration
    {
        void SetPortsConfiguration(PortsConfiguration configuration);
    }
}
