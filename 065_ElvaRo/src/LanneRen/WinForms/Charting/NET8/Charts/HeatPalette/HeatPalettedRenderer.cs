/*
 * Holds an ordered list of layer image data plus the vertical pixel space available, and can
 * reverse the layer order in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvaRo.WinForms.Charting;

namespace LanneRen.WinForms.Charting.NET8.Charts.HeatPalette
{
    internal class HeatPalettedRenderer
    {

        public double VerticallyAvailablePixles { get; set; }
        public List<LayerImageData> Layers { get; set; }


        public HeatPalettedRenderer(int count = 10)
        {
            // The count only sets initial capacity, so the list starts empty.
            Layers = new List<LayerImageData>(count);
        }
        internal void FlipLayersDownToUp()
        {
            // Reverses the shared list in place, so calling it twice restores the original order.
            Layers.Reverse();
        }

    }

}
