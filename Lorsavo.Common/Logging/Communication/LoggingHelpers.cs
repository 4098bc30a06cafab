using System.Collections.Generic;
using System.Linq;

namespace Lorsavo.Common.Logging.Communication
{
    public static class LoggingHelpers
    {
        /// <summary>
        /// Bytes as upper-case hex pairs separated by spaces, e.g. "0A FF 10"; null gives null.
        /// </summary>
        public static string ToHexString(IEnumerable<byte> data)
        {
            return data == null ? null : string.Join(" ", data.Select(b => b.ToString("X2")));
        }
    }

    public static class HexStringExtensions
    {
        public static string ToHexString(this IEnumerable<byte> data) => LoggingHelpers.ToHexString(data);
    }
}
