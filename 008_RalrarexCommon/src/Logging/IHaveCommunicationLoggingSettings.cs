/*
 * Exposes the communication logging settings of an object, read-only.
 */
namespace Ralrarex.Common.Logging;

public interface IHaveCommunicationLoggingSettings
{
    CommunicationLoggingSettings LoggingSettings { get; }
}
