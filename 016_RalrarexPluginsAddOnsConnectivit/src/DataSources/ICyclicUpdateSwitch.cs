using Ralrarex.Common.Devices.IoLink;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// Switches cyclic data updating on and off. Each StartCyclicUpdate returns a token, and that
    /// same token must go to StopCyclicUpdate. CanDoCyclicUpdate tells whether starting is
    /// supported at all.
    /// </summary>
    public interface ICyclicUpdateSwitch
    {
        /// <summary>
        /// Indicates weather the implementation supports cyclic-data-update
        /// </summary>
        bool CanDoCyclicUpdate { get; }

        /// <summary>
        /// Indicates weather the implementation is currently cyclic-data-updating
        /// </summary>
        bool IsUpdating { get; } 

        /// <summary>
        /// Starts the cyclic data update.
        /// </summary>
        /// <returns><see cref="IUpdateToken"/> to be used for <see cref="StopCyclicUpdate"/></returns>
        IUpdateToken StartCyclicUpdate(TimeSpan cyclicUpdateTime);

        /// <summary>
        /// Stopps the cyclic data update that was started before.
        /// Calling this method after the implementation is deactivated or disposed has no effect.
        /// </summary>
        /// <param name="token"><see cref="IUpdateToken"/> received by <see cref="StartCyclicUpdate"/>></param>
        void StopCyclicUpdate(IUpdateToken token);
    }
}
