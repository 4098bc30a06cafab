using System.Linq;
using Lorsavo.Common.Logging.Communication;

namespace Ralrarex.Common.Flex.Utils;

/// <summary>
/// Logs a protocol call with its named arguments or results, e.g.
/// "ReadSlot: slotIndex=3, count=2"; byte arrays are written as hex.
/// </summary>
public static class CommunicationLoggerExtensions
{
    public static void Debug(this ICommunicationLogger logger, LogLayer layer, Direction direction, string method,
        params object[] namesAndValues)
    {
        var pairs = Enumerable.Range(0, namesAndValues.Length / 2)
            .Select(i => $"{namesAndValues[2 * i]}={Format(namesAndValues[2 * i + 1])}");
        logger.Debug(layer, direction, $"{method}: {string.Join(", ", pairs)}");
    }

    private static string Format(object value)
    {
        return value is byte[] bytes ? string.Join(" ", bytes.Select(b => b.ToString("X2"))) : value?.ToString() ?? "null";
    }
}
