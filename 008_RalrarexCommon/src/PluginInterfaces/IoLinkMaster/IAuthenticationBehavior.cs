/*
 * API extension for master user authentication: it takes a master name and serial number, checks a
 * user name and password asynchronously, and names its authentication type as a string.
 */
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.PluginInterfaces.IoLinkMaster
{
    public interface IAuthenticationBehavior : IApiExtension
    {
        void SetUserAuthentication(string masterName, string serialNumber);
        Task<bool> CheckAuthentication(string userName, string password);
        string GetAuthenticationType();
    }
}
