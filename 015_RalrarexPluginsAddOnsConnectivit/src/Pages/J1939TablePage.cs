/*
 * "Parameters" page, sort index 3, offered only for J1939 devices that carry both a description
 * and variables.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class J1939TablePage : PageBase
    {
        public J1939TablePage(ICoreServices coreServices) : base(coreServices)
        {
            PageIcon = new IconSource("J1939Logo", Brushes.White);
        }

        public override int SortingIndex => 3;

        public override IconSource PageIcon { get; protected set; }

        public override string PageDisplayName => "Parameters";

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            // All three checks must hold and run in order; a null item or a non-J1939 model stops
            // at the first check and returns false.
            return item?.ItemModel is IJ1939Device j1939Device 
                   //enable table only if pgn description are available as description with signal group and variables are required
                   && j1939Device.HasDescription 
                   && j1939Device.HasVariables;
        }
    }
}
