/*
 * Content source that carries nothing but a name given at construction.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    public class CustomNodeContentSource : TileContentSourceBase
    {
        public CustomNodeContentSource(string name) : base()
        {
            Name = name;
        }
    }
}
