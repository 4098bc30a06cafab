/*
 * Shares one NMT manager per channel. It counts registrations and disposes the manager when the
 * last one is withdrawn; every access runs under one lock on the dictionary.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Keeps one NMT manager per channel as long as devices on it have registered the channel.
/// </summary>
public class CanOpenNmtManager : ICanOpenNmtManager
{
    private readonly Dictionary<ICanChannel, (ICanOpenChannelNmtManager Manager, int References)> _managers = new();

    public ICanOpenChannelNmtManager GetNmtManagerForChannel(ICanChannel canChannel)
    {
        lock (_managers)
        {
            if (!_managers.TryGetValue(canChannel, out var entry))
            {
                // A manager fetched without a registration starts at zero references. A single
                // deregistration removes it.
                entry = (new CanOpenChannelNmtManager(canChannel), 0);
                _managers[canChannel] = entry;
            }

            return entry.Manager;
        }
    }

    public void RegisterChannel(ICanChannel canChannel)
    {
        lock (_managers)
        {
            // This nested call takes the same monitor again, which C# lock allows on the same
            // thread.
            var manager = GetNmtManagerForChannel(canChannel);
            _managers[canChannel] = (manager, _managers[canChannel].References + 1);
        }
    }

    public void DeregisterChannel(ICanChannel canChannel)
    {
        lock (_managers)
        {
            if (!_managers.TryGetValue(canChannel, out var entry))
            {
                return;
            }

            // Example: after two registrations, the first deregistration leaves one reference and
            // the second removes and disposes the manager. A later Get then creates a new one.
            if (entry.References > 1)
            {
                _managers[canChannel] = (entry.Manager, entry.References - 1);
                return;
            }

            _managers.Remove(canChannel);
            entry.Manager.Dispose();
        }
    }
}
