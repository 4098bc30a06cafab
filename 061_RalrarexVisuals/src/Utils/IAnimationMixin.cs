using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Ralrarex.Visuals.Utils
{
    /// <summary>
    /// Marks a view that animates its own size or mirror flip through the <see cref="AnimationMixin"/>
    /// methods (collapsing panes, groups, side bars).
    /// </summary>
    public interface IAnimationMixin
    {
    }

    /// <summary>
    /// Size and scale animations of an <see cref="IAnimationMixin"/> view. Each runs from one value to
    /// the other in the given seconds; the animated size stays at its end value.
    /// </summary>
    public static class AnimationMixin
    {
        public static void AnimateWidth<T>(this T element, double from, double to, double durationSeconds = 0.1, Action onCompleted = null)
            where T : FrameworkElement, IAnimationMixin
        {
            element.BeginAnimation(FrameworkElement.WidthProperty, CreateAnimation(from, to, durationSeconds, onCompleted));
        }

        public static void AnimateHeight<T>(this T element, double from, double to, double durationSeconds = 0.1, Action onCompleted = null)
            where T : FrameworkElement, IAnimationMixin
        {
            element.BeginAnimation(FrameworkElement.HeightProperty, CreateAnimation(from, to, durationSeconds, onCompleted));
        }

        public static void AnimateScaleX<T>(this T element, double from, double to, double durationSeconds = 0.1, Action onCompleted = null)
            where T : FrameworkElement, IAnimationMixin
        {
            CreateScale(element).BeginAnimation(ScaleTransform.ScaleXProperty, CreateAnimation(from, to, durationSeconds, onCompleted));
        }

        public static void AnimateScaleY<T>(this T element, double from, double to, double durationSeconds = 0.1, Action onCompleted = null)
            where T : FrameworkElement, IAnimationMixin
        {
            CreateScale(element).BeginAnimation(ScaleTransform.ScaleYProperty, CreateAnimation(from, to, durationSeconds, onCompleted));
        }

        /// <summary>
        /// A scale around the element's centre becomes its render transform for the animation.
        /// </summary>
        private static ScaleTransform CreateScale(FrameworkElement element)
        {
            var scale = new ScaleTransform { CenterX = element.ActualWidth / 2, CenterY = element.ActualHeight / 2 };
            element.RenderTransform = scale;
            return scale;
        }

        private static DoubleAnimation CreateAnimation(double from, double to, double durationSeconds, Action onCompleted)
        {
            var animation = new DoubleAnimation(from, to, TimeSpan.FromSeconds(durationSeconds));
            if (onCompleted != null)
            {
                animation.Completed += (sender, args) => onCompleted();
            }

            return animation;
        }
    }
}
