// Stands in for the DbcParserLib package's multiplexing information (not served by any registry here).
namespace DbcParserLib.Model
{
    /// <summary>
    /// The role a signal's multiplexer indicator gives it.
    /// </summary>
    public class MultiplexingInfo
    {
        public MultiplexingInfo(MultiplexingRole role)
        {
            Role = role;
        }

        public MultiplexingRole Role { get; }
    }
}
