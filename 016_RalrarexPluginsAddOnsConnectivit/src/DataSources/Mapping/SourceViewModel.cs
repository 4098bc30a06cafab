/*
 * Holds a tile source and the name it had when this view model was created.
 */
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class SourceViewModel : PropertyChangedBase
    {
        public SourceViewModel(ITileContentSource source)
        {
            Source = source;
            Name = source.Name;
        }

        public ITileContentSource Source { get; }

        public string Name { get; }
    }
}
