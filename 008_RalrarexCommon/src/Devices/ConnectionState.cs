/*
 * Two connection states; Connected is the zero value, so default(ConnectionState) is Connected.
 */
namespace Ralrarex.Common.Devices
{
    public enum ConnectionState
    {
        Connected,
        Disconnected
    }
}
