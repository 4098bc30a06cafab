using System.Collections.Generic;

namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// Keeps the consumers that wait for an IODD of their device (a sensor connected with none
/// installed), each until it is deregistered.
/// </summary>
public class IoddUpdateNotifier : IIoddUpdateNotifier
{
    private readonly List<IIoddConsumer> _consumers = new List<IIoddConsumer>();

    public void RegisterForUpdate(IIoddConsumer ioddConsumer)
    {
        lock (_consumers)
        {
            _consumers.Add(ioddConsumer);
        }
    }

    public void DeregisterForUpdate(IIoddConsumer ioddConsumer)
    {
        lock (_consumers)
        {
            _consumers.Remove(ioddConsumer);
        }
    }
}
