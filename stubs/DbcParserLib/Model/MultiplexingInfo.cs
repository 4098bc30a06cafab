// Stands in for the DbcParserLib package's multiplexing information (not served by any registry here).
namespace DbcParserLib.Model
{
    /// <summary>
    /// What a signal's multiplexer indicator says: its role and, for a multiplexed signal, the
    /// multiplexor value it belongs to.
    /// </summary>
    public class MultiplexingInfo
    {
        public MultiplexingInfo(MultiplexingRole role, int group = 0)
        {
            Role = role;
            Group = group;
        }

        public MultiplexingRole Role { get; }

        public int Group { get; }
    }
}
