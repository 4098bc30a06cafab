/*
 * Provides theme colors read once from the resource manager that Caliburn.Micro's IoC container
 * supplies. The static constructor runs on first access to any member and fills every getter-only
 * property. If the manager is null, a key is missing, or a resource is not a boxed Color, the
 * constructor throws. Every later access then fails with TypeInitializationException.
 */
using System.Windows.Media;
using Caliburn.Micro;
using Ralrarex.Common.Resources;
using System;

namespace Ralrarex.Visuals.SensorPlugin
{
    public static class SignalColors
    {
        static SignalColors()
        {
            var resourceManager = ((IResourceManager)IoC.GetInstance(typeof(IResourceManager), null)) ?? throw new ArgumentNullException(nameof(IResourceManager));
            // Each unboxing cast requires the stored resource to be exactly a Color value.
            OverTimeValueColor = (Color)resourceManager.GetResource("Color_WebBlueGraph");
            StationaryValueColor = (Color)resourceManager.GetResource("Color_LorsavoBlue");
            // Stationary and diagnosis values share one resource key, as do Green and
            // SliderSecondaryColor.
            DiagnosisValueColor = (Color)resourceManager.GetResource("Color_LorsavoBlue");
            AlertColor = (Color)resourceManager.GetResource("Color_WebRed");
            WarningColor = (Color)resourceManager.GetResource("Color_WebOrange");
            Green = (Color)resourceManager.GetResource("Color_WebGreen");
            InActiveColor = (Color)resourceManager.GetResource("Color_WebSemiDark");
            ActiveColor = (Color)resourceManager.GetResource("Color_WebYellow");
            SliderColor = (Color)resourceManager.GetResource("Color_WebOrangeThumb");
            SliderSecondaryColor = (Color)resourceManager.GetResource("Color_WebGreen");
        }

        public static Color OverTimeValueColor
        {
            get;
        }

        public static Color StationaryValueColor
        {
            get;
        }

        public static Color DiagnosisValueColor
        {
            get;
        }

        public static Color AlertColor
        {
            get;
        }

        public static Color WarningColor
        {
            get;
        }

        public static Color Green
        {
            get;
        }

        /// <summary>
        /// An alias that always returns the same color as Green.
        /// </summary>
        public static Color OkColor => Green;

        public static Color InActiveColor
        {
            get;
        }

        public static Color ActiveColor
        {
            get;
        }

        public static Color SliderColor
        {
            get;
        }

        public static Color SliderSecondaryColor
        {
            get;
        }
    }
}
