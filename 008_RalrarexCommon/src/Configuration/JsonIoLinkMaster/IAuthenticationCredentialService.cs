/*
 * Saves username and password for an IO-Link master, then returns credentials or authentication
 * configuration looked up by master name and serial number.
 */
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.Configuration.JsonIoLinkMaster
{
    public interface IAuthenticationCredentialService
    {
        void Save(IIoLinkMaster ioLinkMaster, string username, string password);

        (string username, string password) GetCredentials(string masterName, string serialNumber);

        AuthenticationConfiguration LoadConfiguration(string masterName, string serialNumber);
    }
}
