/*
 * A zoomable view that can set or reset a zoom factor, or fit to screen within optional limits. It
 * also raises ZoomRequested.
 */
using System;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface IZoomable
    {
        event EventHandler<ZoomRequestedEventArgs> ZoomRequested;

        bool IsZoomActive { get; }

        double ZoomFactor { get; }

        void SetZoom(double zoomFactor);

        void ResetZoom();

        void FitToScreen(double? minZoomFactor = null, double? maxZoomFactor = null);
    }
}
