using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Signals;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// Provides sampling for cyclical iodd content.
    /// </summary>
    public interface IIoddParameterContentSource : ITileContentSource
    {
        /// <summary>
        /// Gets the IODD data, this content was built on.
        /// </summary>
        IIoddItem IoddItem { get; }

        /// <summary>
        /// Gets the sensor this content belongs to.
        /// </summary>
        IIoLinkSensor Sensor { get; }

        /// <summary>
        /// Gets the cyclic update switch used to enable and disable periodic cyclic updates.
        /// </summary>
        ICyclicUpdateSwitch CyclicUpdateSwitch { get; }
    }
}
