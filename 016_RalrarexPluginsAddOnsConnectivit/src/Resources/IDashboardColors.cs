/*
 * Named solid brushes for drawing the dashboard, from base colours and their light or grey
 * variants to indicator colours, plus a list of standard brushes.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources
{
    public interface IDashboardColors
    {
        #region Properties

        SolidColorBrush GreyBrush { get; }
        SolidColorBrush BlueBrush { get; }
        SolidColorBrush GreenBrush { get; }
        SolidColorBrush YellowBrush { get; }
        SolidColorBrush RedBrush { get; }
        SolidColorBrush LightGreyBrush { get; }
        SolidColorBrush SemiGreyBrush { get; }
        SolidColorBrush LightBlueBrush { get; }
        SolidColorBrush LightYellowBrush { get; }
        SolidColorBrush LightRedBrush { get; }
        SolidColorBrush LightGreenBrush { get; }
        SolidColorBrush PurpleBrush { get; }
        SolidColorBrush LorsavoBlueBrush { get; }
        /// <summary>
        /// A main and an alternative brush for indicators, kept apart from the general palette.
        /// </summary>
        SolidColorBrush IndicatorBrush { get; }
        SolidColorBrush IndicatorAlternativeBrush { get; }

        #endregion

        List<SolidColorBrush> GetStandardBrushes();
    }
}
