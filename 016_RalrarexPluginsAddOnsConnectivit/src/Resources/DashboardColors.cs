/*
 * Looks up a fixed set of brushes once, most by resource key through the resource manager and a
 * few built from literal colour values, and exposes each through a get-only property.
 * GetStandardBrushes builds a palette list on the UI thread and freezes those brushes so other
 * threads can read them. Because the list holds the same brush instances as the properties,
 * freezing them also freezes the brushes those properties return.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Ralrarex.Common.Resources;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources
{
    // little helper to access dashboard colors
    public class DashboardColors : IDashboardColors
    {
        /// <summary>
        /// Every property is assigned only here and is get-only, so each brush stays fixed for the
        /// life of the instance.
        /// </summary>
        public DashboardColors(IResourceManager resourceManager)
        {
            this.RedBrush = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebRed");
            this.YellowBrush = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebYellow");
            this.GreenBrush = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebGreen");
            this.BlueBrush = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebBlue");
            this.GreyBrush = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebGrey");
            this.LightGreyBrush = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebLightGrey");
            this.SemiGreyBrush = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebSemiDark");

            // These brushes are new, unfrozen instances owned by this object. None of them is in
            // the standard list, so GetStandardBrushes never freezes them and they stay tied to
            // the thread that ran this constructor.
            this.LightBlueBrush = new SolidColorBrush(Color.FromArgb(255, 137, 203, 255));
            this.LightYellowBrush = new SolidColorBrush(Color.FromArgb(255, 255, 247, 137));
            this.LightRedBrush = new SolidColorBrush(Color.FromArgb(255, 252, 140, 147));
            this.LightGreenBrush = new SolidColorBrush(Color.FromArgb(255, 190, 226, 166));

            this.PurpleBrush = new SolidColorBrush(Color.FromArgb(255, 200, 163, 237));

            this.LorsavoBlueBrush = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
            this.IndicatorBrush = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoWebBlueGraph");
            this.IndicatorAlternativeBrush = resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoGrey70");
        }


        public SolidColorBrush GreyBrush { get; }
        public SolidColorBrush BlueBrush { get; }
        public SolidColorBrush GreenBrush { get; }
        public SolidColorBrush YellowBrush { get; }
        public SolidColorBrush RedBrush { get; }
        
        public SolidColorBrush LightGreyBrush { get; }
        
        public SolidColorBrush SemiGreyBrush { get; }
        
        public SolidColorBrush LightBlueBrush { get; }
        public SolidColorBrush LightYellowBrush { get; }
        public SolidColorBrush LightRedBrush { get; }
        public SolidColorBrush LightGreenBrush { get; }
        
        public SolidColorBrush PurpleBrush { get; }
        public SolidColorBrush LorsavoBlueBrush { get; }
        
        public SolidColorBrush IndicatorBrush { get; }
        public SolidColorBrush IndicatorAlternativeBrush { get; }

        public List<SolidColorBrush> GetStandardBrushes()
        {
            List<SolidColorBrush> brushes = null;

            // Caliburn's Execute.OnUIThread runs the action on the UI thread and waits for it, so
            // brushes is assigned before the return below reads it.
            Execute.OnUIThread(() =>
            {
                // Brushes.White is a system brush, while the other five are the resource brushes
                // above. The null-conditional in the Freeze call skips any entry that is null.
                brushes = new List<SolidColorBrush>
                {
                    Brushes.White,
                    RedBrush,
                    YellowBrush,
                    GreenBrush,
                    BlueBrush,
                    GreyBrush
                };

                // ensure our added brushes are frozen so we can access them cross thread
                brushes.ForEach(b => b?.Freeze());
            });
            
            // Each call returns a new list, but it holds the shared brush instances.
            return brushes;
        }
    }
}
