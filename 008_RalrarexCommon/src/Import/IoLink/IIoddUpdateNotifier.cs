/*
 * Registers and deregisters consumers that are to receive IODD updates.
 */
namespace Ralrarex.Common.Import.IoLink;

public interface IIoddUpdateNotifier
{
    void RegisterForUpdate( IIoddConsumer ioddConsumer );
    void DeregisterForUpdate( IIoddConsumer ioddConsumer );
}
