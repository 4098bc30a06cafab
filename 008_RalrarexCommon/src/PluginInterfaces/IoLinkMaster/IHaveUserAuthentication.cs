/*
 * Exposes the authentication behavior of a master.
 */
namespace Ralrarex.Common.PluginInterfaces.IoLinkMaster
{
    public interface IHaveUserAuthentication
    {
        IAuthenticationBehavior AuthenticationBehavior { get; }
    }
}
