/*
 * Tracks a zoom factor for the selected tab item when that item supports zooming, and shows it as
 * percentage text. ZoomIn and ZoomOut step the factor in quarters and push it to the item. Zoom
 * requests raised by the item either set the factor directly or step it by mouse wheel direction.
 * Connect moves the single event subscription from one item to the next.
 */
using System;
using Ralrarex.Common.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ZoomViewModel : PropertyChangedBase, IDisposable
    {
        public const double MaxZoomFactor = 3.0;
        public const double MinZoomFactor = 0.25;

        private const double ZoomStep = 0.25;
        private double _zoomFactor = 1.0;
        private IZoomable _zoomable;

        /// <summary>
        /// E.g. 1.25 shows "125 %", and 0.333 rounds to "33 %".
        /// </summary>
        public string ZoomFactorText => string.Format("{0:0} %", _zoomFactor * 100.0);

        /// <summary>
        /// False when no zoomable item is connected.
        /// </summary>
        public bool IsVisible => _zoomable?.IsZoomActive ?? false;

        public void Dispose()
        {
            if (_zoomable != null)
            {
                _zoomable.ZoomRequested -= Zoomable_ZoomRequested;
            }
        }

        /// <summary>
        /// A tab item that is not zoomable clears the stored zoomable,
        /// and IsVisible is re-raised in either case.
        /// </summary>
        public void Connect(ITabItem tabItem)
        {
            if (_zoomable != null)
            {
                _zoomable.ZoomRequested -= Zoomable_ZoomRequested;
            }

            _zoomable = null;

            if (tabItem is IZoomable zoomable)
            {
                _zoomable = zoomable;
                _zoomable.ZoomRequested += Zoomable_ZoomRequested;
            }

            NotifyOfPropertyChange(nameof(IsVisible));
        }

        public void ZoomIn()
        {
            if (_zoomFactor >= MaxZoomFactor)
            {
                return;
            }

            // Snaps down to the step grid first, e.g. 1.1 is brought down to 1.0 and then stepped
            // to 1.25.
            if ((_zoomFactor % ZoomStep) != 0)
            {
                _zoomFactor -= _zoomFactor % ZoomStep;
            }

            _zoomFactor += ZoomStep;
            NotifyOfPropertyChange(nameof(ZoomFactorText));
            _zoomable?.SetZoom(_zoomFactor);
        }

        public void ZoomOut()
        {
            if (_zoomFactor <= MinZoomFactor)
            {
                return;
            }

            // Snaps up first, e.g. 1.1 goes to 1.25 and then down to 1.0; a value just above the
            // minimum, such as 0.3, goes to 0.5 and then to 0.25.
            if ((_zoomFactor % ZoomStep) != 0)
            {
                _zoomFactor += ZoomStep - (_zoomFactor % ZoomStep);
            }

            _zoomFactor -= ZoomStep;
            NotifyOfPropertyChange(nameof(ZoomFactorText));
            _zoomable?.SetZoom(_zoomFactor);
        }

        /// <summary>
        /// Lets the item reset itself and adopts its resulting factor, or 1.0 with no item, pushing
        /// it back only if it had to be capped.
        /// </summary>
        public void ZoomReset()
        {
            _zoomable?.ResetZoom();
            _zoomFactor = _zoomable?.ZoomFactor ?? 1.0;
            CapZoomFactor();
            NotifyOfPropertyChange(nameof(ZoomFactorText));
        }

        /// <summary>
        /// The item fits within the given bounds, and its result is adopted without capping.
        /// </summary>
        public void FitToScreen()
        {
            _zoomable?.FitToScreen(MinZoomFactor, MaxZoomFactor);
            _zoomFactor = _zoomable?.ZoomFactor ?? 1.0;
            NotifyOfPropertyChange(nameof(ZoomFactorText));
        }

        private void CapZoomFactor()
        {
            if (_zoomFactor < MinZoomFactor)
            {
                _zoomFactor = MinZoomFactor;
                _zoomable?.SetZoom(_zoomFactor);

                return;
            }

            if (_zoomFactor > MaxZoomFactor)
            {
                _zoomFactor = MaxZoomFactor;
                _zoomable?.SetZoom(_zoomFactor);
            }
        }

        /// <summary>
        /// A positive ZoomFactor is an absolute request, which is clamped and only updates the
        /// text. Mouse wheel requests leave ZoomFactor at 0 and step by the sign of the delta, so a
        /// delta of 0 does nothing.
        /// </summary>
        private void Zoomable_ZoomRequested(object sender, ZoomRequestedEventArgs e)
        {
            if (e.ZoomFactor > 0)
            {
                if (e.ZoomFactor < MinZoomFactor)
                {
                    _zoomFactor = MinZoomFactor;
                }
                else if (e.ZoomFactor > MaxZoomFactor)
                {
                    _zoomFactor = MaxZoomFactor;
                }
                else
                {
                    _zoomFactor = e.ZoomFactor;
                }

                NotifyOfPropertyChange(nameof(ZoomFactorText));

                return;
            }

            if (e.MouseWheelDelta > 0)
            {
                ZoomIn();
            }

            if (e.MouseWheelDelta < 0)
            {
                ZoomOut();
            }
        }
    }
}
