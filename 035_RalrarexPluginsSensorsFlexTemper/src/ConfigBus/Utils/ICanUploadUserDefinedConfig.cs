/*
 * Raised by sources when a user-defined configuration has been uploaded.
 */
using System;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils
{
    public interface ICanUploadUserDefinedConfig
    {
        event EventHandler UserConfigUploaded;
    }
}
