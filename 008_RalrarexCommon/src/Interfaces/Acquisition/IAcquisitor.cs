/*
 * Source of T values described by port and master info; observers of T are registered or removed,
 * and Start and Stop control delivery.
 */
using System;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Interfaces.Acquisition
{
    public interface IAcquisitor<T>
    {
        IAcquisitorInfo Info { get; }
        void RegisterObserver(IObserver<T> observer);
        void UnregisterObserver(IObserver<T> observer);
        void UnregisterAllObserver();
        void Start();
        void Stop();
    }
}
