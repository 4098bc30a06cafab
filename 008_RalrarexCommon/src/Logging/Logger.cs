using System;
using log4net;

namespace Ralrarex.Common.Logging;

/// <summary>
/// Typed wrapper: the log4net logger is named after the full name of T, so log output can be
/// filtered per class.
/// </summary>
public class Logger<T> : Logger
{
    protected Logger() : base(typeof(T).FullName)
    {
    }

    /// <summary>
    /// Returns the interface so callers never depend on the log4net-backed type.
    /// </summary>
    public static ILogger Create()
    {
        return new Logger<T>();
    }
}

/// <summary>
/// Thin adapter over log4net's ILog; the exception overloads take the exception first but pass it
/// second, as log4net expects.
/// </summary>
public class Logger : ILogger
{
    private readonly ILog _logger;

    /// <summary>
    /// The log4net logger name, the full name of the class for typed loggers.
    /// </summary>
    public string Name => _logger.Logger.Name;

    /// <summary>
    /// Protected so instances come only from Create or a derived class; the name selects the
    /// log4net logger and its configured level.
    /// </summary>
    protected Logger(string classTypeName)
    {
        _logger = LogManager.GetLogger(classTypeName);
    }

    /// <summary>
    /// Logs a debug message
    /// </summary>
    public void Debug(string message)
    {
        _logger.Debug(message);
    }

    /// <summary>
    /// Logs an info message
    /// </summary>
    public void Info(string message)
    {
        _logger.Info(message);
    }

    /// <summary>
    /// Logs a warning message
    /// </summary>
    public void Warning(string message)
    {
        _logger.Warn(message);
    }

    /// <summary>
    /// Logs an error message
    /// </summary>
    public void Error(string message)
    {
        _logger.Error(message);
    }

    /// <summary>
    /// Logs a fatal message
    /// </summary>
    public void Fatal(string message)
    {
        _logger.Fatal(message);
    }

    /// <summary>
    /// Logs a debug message
    /// </summary>
    public void Debug(Exception ex, string message)
    {
        _logger.Debug(message, ex);
    }

    /// <summary>
    /// Logs an info message
    /// </summary>
    public void Info(Exception ex, string message)
    {
        _logger.Info(message, ex);
    }

    /// <summary>
    /// Logs a warning message
    /// </summary>
    public void Warning(Exception ex, string message)
    {
        _logger.Warn(message, ex);
    }

    /// <summary>
    /// Logs an error message
    /// </summary>
    public void Error(Exception ex, string message)
    {
        _logger.Error(message, ex);
    }

    /// <summary>
    /// Logs a fatal message
    /// </summary>
    public void Fatal(Exception ex, string message)
    {
        _logger.Fatal(message, ex);
    }

    /// <summary>
    /// Factory for callers without a type to name the logger after, such as dynamically chosen
    /// categories.
    /// </summary>
    public static ILogger Create(string classTypeName)
    {
        return new Logger(classTypeName);
    }
}
