/*
 * Supplies a gauge's icons, frozen brushes, fill rectangle and rotation angle for a view to bind
 * to. SetGaugeValue clamps a fraction to the range 0 to 1 and maps it into the band between the
 * lower and upper offsets. The result is a rectangle in unit coordinates whose height is the fill
 * level. Direction only changes GaugeDirectionAngle, which the view can use to rotate that
 * rectangle. Set the offsets before calling SetGaugeValue, because changing them later does not
 * recompute the rectangle.
 */
using System;
using System.Windows;
using System.Windows.Media;

using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class CustomGaugeViewModel : Screen
    {
        private GaugeDirection _direction;
        private Rect _gaugeFillRect;

        public CustomGaugeViewModel(
            Geometry gaugeIcon, Color gaugeColor, Geometry overlayIcon, Color overlayColor)
        {
            GaugeIcon = gaugeIcon;
            GaugeBrush = new SolidColorBrush(gaugeColor);
            // A frozen WPF brush cannot be modified, and it can be used from threads other than
            // the one that created it.
            GaugeBrush.Freeze();
            OverlayIcon = overlayIcon;
            OverlayBrush = new SolidColorBrush(overlayColor);
            OverlayBrush.Freeze();
        }

        public enum GaugeDirection
        {
            BottomToTop,
            TopToBottom,
            LeftToRight,
            RightToLeft,
        }

        public Geometry GaugeIcon { get; }

        public Geometry OverlayIcon { get; }

        public SolidColorBrush OverlayBrush { get; }

        public SolidColorBrush GaugeBrush { get; }

        public GaugeDirection Direction
        {
            get
            {
                return _direction;
            }

            set
            {
                _direction = value;
                // Only the derived angle is announced; Direction itself raises no change
                // notification.
                NotifyOfPropertyChange(nameof(GaugeDirectionAngle));
            }
        }

        public double GaugeDirectionAngle
        {
            get
            {
                return GetFillRotation();
            }
        }

        public double GaugeFillLowerOffset { get; set; }

        public double GaugeFillUpperOffset { get; set; }

        public double GaugeValue { get; private set; }

        public Rect GaugeFillRect
        {
            get
            {
                return _gaugeFillRect;
            }

            private set
            {
                Set(ref _gaugeFillRect, value);
            }
        }

        public void SetGaugeValue(double value)
        {
            // Clamping keeps out-of-range input inside the gauge, so -0.3 becomes 0 and 1.7
            // becomes 1.
            GaugeValue = Math.Max(0, Math.Min(value, 1));
            // With a lower offset of 0.1, an upper offset of 0.2 and a value of 0.5, the height is
            // 0.1 + 0.5 × 0.7 = 0.45. A value of 0 gives 0.1 and a value of 1 gives 0.8.
            double height = GaugeFillLowerOffset + (GaugeValue * (1 - GaugeFillLowerOffset - GaugeFillUpperOffset));
            GaugeFillRect = new Rect(new Point(0, 0), new Size(1, height));
        }

        private double GetFillRotation()
        {
            switch (Direction)
            {
                case GaugeDirection.BottomToTop:
                    return 180;
                case GaugeDirection.TopToBottom:
                    return 0;
                case GaugeDirection.LeftToRight:
                    return 270;
                case GaugeDirection.RightToLeft:
                    return 90;
                default:
                    // Reached only when Direction holds an integer cast to the enum that matches
                    // none of the four named members.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
