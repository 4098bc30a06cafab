/*
 * Lets an implementer supply its own port name.
 */
namespace Ralrarex.Common.Devices.IoLink;

public interface ICustomPortName
{
    string PortName { get; }
}
