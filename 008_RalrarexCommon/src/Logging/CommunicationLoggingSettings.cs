namespace Ralrarex.Common.Logging;

/// <summary>
/// The settings of a protocol's communication log, handed out by
/// <see cref="IHaveCommunicationLoggingSettings"/>.
/// </summary>
public class CommunicationLoggingSettings
{
}
