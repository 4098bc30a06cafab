/*
 * Supported IO-Link protocol revisions; V10 is the zero default.
 */
namespace Ralrarex.Common.Devices.IoLink;

public enum IoLinkRevision
{
    V10,
    V11
}
