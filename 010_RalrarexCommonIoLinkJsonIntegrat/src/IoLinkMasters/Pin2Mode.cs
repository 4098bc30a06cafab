/*
 * Pin 2 modes; NotSupported is zero, so it is the default value.
 */
namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

public enum Pin2Mode
{
    NotSupported = 0,
    DigitalInput = 1,
    AutomaticDio = 2
}
