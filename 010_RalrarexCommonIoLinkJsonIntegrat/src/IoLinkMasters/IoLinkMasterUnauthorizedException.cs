namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

/// <summary>
/// The master refused a request because the user's credentials are missing or wrong (HTTP 401).
/// </summary>
public class IoLinkMasterUnauthorizedException : Exception
{
    public IoLinkMasterUnauthorizedException(string message) : base(message)
    {
    }
}
