/*
 * Supplies the brushes the dashboard paints tiles with. The two border brushes are built from
 * literal ARGB values, and the rest come from the injected dashboard colors. Brushes is the list
 * of choices: White followed by seven dashboard colors.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles
{
    public class TileColorSource : ITileColorSource
    {
        public Brush DefaultBorderBrush { get; }
            = new SolidColorBrush(Color.FromArgb(255, 0x00, 0x62, 0xae));

        public Brush DragBorderBrush { get; }
            = new SolidColorBrush(Color.FromArgb(255, 32, 32, 32));

        public TileColorSource(IDashboardColors dashboardColors)
        {
            Brushes = new List<Brush>
            {
                System.Windows.Media.Brushes.White,
                dashboardColors.LightGreyBrush,
                dashboardColors.SemiGreyBrush,
                dashboardColors.LightBlueBrush,
                dashboardColors.LightGreenBrush,
                dashboardColors.LightYellowBrush,
                dashboardColors.LightRedBrush,
                dashboardColors.PurpleBrush,
            };

            // Both default backgrounds are also in the Brushes list (light grey and semi grey), so
            // a new tile starts on a color the user can pick again.
            DefaultBackgroundBrush = dashboardColors.LightGreyBrush;
            DefaultGeneralInfoBackgroundBrush = dashboardColors.SemiGreyBrush;
            DropBorderBrush = dashboardColors.GreenBrush;
        }

        public Brush DefaultBackgroundBrush { get; }

        public Brush DefaultGeneralInfoBackgroundBrush { get; }

        public Brush DropBorderBrush { get; }

        public IEnumerable<Brush> Brushes { get; }
    }
}
