using System.Runtime.CompilerServices;

namespace Ralrarex.Common.Logging;

/// <summary>
/// Shorthands over <see cref="ILogger"/>: method entry and exit traces, and the logger for
/// messages meant for the user.
/// </summary>
public static class LoggerExtensions
{
    /// <summary>
    /// Loggers whose name starts with this prefix carry messages meant for the user; the log set-up
    /// can route them apart from the diagnostic log.
    /// </summary>
    public const string UserLoggerPrefix = "User.";

    public static void LogMethodEnter(this ILogger logger, string arguments = "", [CallerMemberName] string methodName = "")
    {
        logger.Debug($"Enter {methodName}({arguments})");
    }

    public static void LogMethodLeave(this ILogger logger, string result = "", [CallerMemberName] string methodName = "")
    {
        logger.Debug($"Leave {methodName}({result})");
    }

    /// <summary>
    /// The logger for messages the user is to see, named after this logger with
    /// <see cref="UserLoggerPrefix"/> in front.
    /// </summary>
    public static ILogger ForUser(this ILogger logger)
    {
        return logger is Logger namedLogger ? Logger.Create(UserLoggerPrefix + namedLogger.Name) : logger;
    }
}
