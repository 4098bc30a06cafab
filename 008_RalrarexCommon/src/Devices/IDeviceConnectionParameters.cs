using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using System;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Cloneable so that stored or default parameters can be copied before being changed.
    /// </summary>
    public interface IDeviceConnectionParameters : ICloneable
    {
        /// <summary>
        /// Gets the <see cref="ConnectionType"/>.
        /// </summary>
        ConnectionType ConnectionType { get; }
    }
}
