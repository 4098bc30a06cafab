namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// The stored authentication settings of one IO-Link master, looked up by master name and
    /// serial number.
    /// </summary>
    public class AuthenticationConfiguration
    {
    }
}
