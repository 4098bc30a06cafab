/*
 * Sends a described command and returns the resulting bytes.
 */
using Ralrarex.Common.Flex.DeviceDescription;

namespace Ralrarex.Common.Flex.Import.Accessors
{
    public interface ICanSendFlexCommands
    {
        byte[] SendCommand(IFlexCommand flexCommand);
    }
}
