/*
 * Builds a PDO configuration service from a set of PDO configuration variables.
 */
namespace Ralrarex.Common.Devices.CanOpen.Pdo;

public interface IPdoConfigurationServiceFactory
{
    IPdoConfigurationService CreatePdoConfigurationService(PdoConfigVariables pdoConfigVariables);
}
