using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// Content source that supplies its own starting value and raises change notification.
    /// </summary>
    public interface ICustomContentSource : ITileContentSource, INotifyPropertyChanged
    {
        /// <summary>
        ///     Default Value for this content source. Needed for initialization.
        /// </summary>
        object DefaultValue { get; }
    }
}
