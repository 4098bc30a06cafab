/*
 * Carries a zoom request as either a mouse wheel delta or an absolute zoom factor; the unused
 * constructor's property stays zero.
 */
using System;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ZoomRequestedEventArgs : EventArgs
    {
        public ZoomRequestedEventArgs(int mouseWheelDelta)
        {
            MouseWheelDelta = mouseWheelDelta;
        }

        public ZoomRequestedEventArgs(double zoomFactor)
        {
            ZoomFactor = zoomFactor;
        }

        public int MouseWheelDelta { get; }
        public double ZoomFactor { get; }
    }
}
