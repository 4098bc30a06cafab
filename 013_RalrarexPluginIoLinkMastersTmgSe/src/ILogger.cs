/*
 * Declares a logging contract with five severity levels, from Debug to Fatal, each offering a
 * message-only overload and an overload that also carries an exception.
 */
namespace Ralrarex.Plugin.IoLinkMasters.TmgServer;

public interface ILogger
{
    void Debug(string message);
    void Debug(Exception exception, string message);

    void Info(string message);
    void Info(Exception exception, string message);

    void Warning(string message);
    void Warning(Exception exception, string message);

    void Error(string message);
    void Error(Exception exception, string message);

    void Fatal(string message);
    void Fatal(Exception exception, string message);
}
