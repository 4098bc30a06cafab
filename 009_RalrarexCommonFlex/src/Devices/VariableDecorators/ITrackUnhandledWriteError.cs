/*
 * Reports whether a write error is still left unhandled.
 */
using Ralrarex.Common.Devices.Variables;
namespace Ralrarex.Common.Flex.Devices.VariableDecorators
{
    public interface ITrackUnhandledWriteError
    {
        bool HasUnhandledWriteError { get; }
    }
}
