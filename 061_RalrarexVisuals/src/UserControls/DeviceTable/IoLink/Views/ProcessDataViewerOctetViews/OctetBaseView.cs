/*
 * Base for process data octet views: it follows the current ProcessDataOctetViewModel through
 * DataContext changes and listens for its IsSelected changes. When the model becomes selected
 * while the view is not fully visible, BringIntoView is called. That raises RequestBringIntoView,
 * which runs AnimateState to flash the subclass-supplied element. Dispose removes every handler.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels;

#endregion

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views.ProcessDataViewerOctetViews
{
    public abstract class OctetBaseView : UserControl
    {
        private ProcessDataOctetViewModel _viewModel;

        #region Constructors

        protected OctetBaseView()
        {
            DataContextChanged += OctetSubIndexRowView_DataContextChanged;
            RequestBringIntoView += ProcessDataOctetView_RequestBringIntoView;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Detaching from the view model matters because its PropertyChanged subscription keeps a
        /// reference to this view alive.
        /// </summary>
        public void Dispose()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnSelected;
            }

            DataContextChanged -= OctetSubIndexRowView_DataContextChanged;
            RequestBringIntoView -= ProcessDataOctetView_RequestBringIntoView;
        }

        #endregion

        /// <summary>
        /// Only a Border or Panel result is animated; any other element, or null, is left
        /// unchanged.
        /// </summary>
        protected abstract FrameworkElement GetOverViewContainer();

        #region Protected methods

        protected void AnimateState()
        {
            FrameworkElement element = GetOverViewContainer();

            // With AutoReverse the colour goes to light blue over 0.5 s and back, 1 s in all.
            ColorAnimation animation = new ColorAnimation { To = Colors.LightBlue, Duration = new Duration(TimeSpan.FromSeconds(0.5)), AutoReverse = true };

            if (element is Border border)
            {
                // A new Transparent brush is assigned first, so the animation always starts from
                // transparent on a brush of its own.
                border.Background = new SolidColorBrush(Colors.Transparent);
                border.Background.BeginAnimation(SolidColorBrush.ColorProperty, animation);

                return;
            }

            if (element is Panel panel)
            {
                panel.Background = new SolidColorBrush(Colors.Transparent);
                panel.Background.BeginAnimation(SolidColorBrush.ColorProperty, animation);
            }
        }
        #endregion

        #region Event handlers

        private void ProcessDataOctetView_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e) => AnimateState();

        private void OctetSubIndexRowView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A null or other DataContext returns early, so the earlier view model stays
            // subscribed.
            if (DataContext is not ProcessDataOctetViewModel viewModel)
            {
                return;
            }

            // Unsubscribe the old model so a reused view does not react to two models.
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnSelected;
            }

            _viewModel = viewModel;
            _viewModel.PropertyChanged += OnSelected;
        }

        private void OnSelected(object sender, PropertyChangedEventArgs e)
        {
            if (sender is not ProcessDataOctetViewModel octetViewModel)
            {
                return;
            }

            if (e.PropertyName != nameof(ProcessDataOctetViewModel.IsSelected))
            {
                return;
            }

            // Nothing happens if the view already lies fully inside the nearest ScrollViewer.
            // Deselection never scrolls.
            if (IsElementVisible(this, GetScrollViewer(this)))
            {
                return;
            }

            if (octetViewModel.IsSelected)
            {
                BringIntoView();
            }
        }

        #endregion

        #region Static utility methods

        /// <summary>
        /// The element counts as visible only if its whole rectangle, mapped into container
        /// coordinates, fits inside the container; a partly clipped element returns false. A null
        /// container also gives false, so selection still scrolls.
        /// </summary>
        private static bool IsElementVisible(FrameworkElement element, FrameworkElement container)
        {
            if (element == null || container == null)
            {
                return false;
            }

            // Get element's bounding rectangle relative to the container
            Rect elementBounds = element.TransformToVisual(container).TransformBounds(new Rect(0, 0, element.ActualWidth, element.ActualHeight));

            // Get container bounds
            Rect containerBounds = new Rect(0, 0, container.ActualWidth, container.ActualHeight);

            return containerBounds.Contains(elementBounds);
        }

        /// <summary>
        /// The search starts at the element itself and walks up the visual tree, returning null if
        /// no ScrollViewer is found.
        /// </summary>
        private static ScrollViewer GetScrollViewer(DependencyObject element)
        {
            while (element != null)
            {
                if (element is ScrollViewer scrollViewer)
                {
                    return scrollViewer;
                }

                element = VisualTreeHelper.GetParent(element);
            }
            return null;
        }

        #endregion
    }
}
