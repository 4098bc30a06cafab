using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// SubDevices forms a tree, so code walking devices must recurse through it.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// Gets the identity of this device.
        /// </summary>
        /// <value>The identity.</value>
        IIdentity Identity { get; }

        /// <summary>
        /// Gets the sub devices of this device;
        /// </summary>
        /// <value>The sub devices.</value>
        IEnumerable<IDevice> SubDevices { get; }
    }
}
