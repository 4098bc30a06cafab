/*
 * Marks a raw Flex operation as a read or a write.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.Utils
{
    public enum RawDocOperationType
    {
        Read = 0,
        Write = 1,
    }
}
