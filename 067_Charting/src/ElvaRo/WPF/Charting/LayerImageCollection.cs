using ElvaRo.WPF.Charting.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvaRo.WPF.Charting
{
	/// <summary>
	/// List of layer images together with the x axis minimum before expansion.
	/// </summary>
	internal class LayerImageCollection
	{
		/// <summary>
		/// x min axis value before expansion
		/// </summary>
		private double _xMinBeforeExpansion;
		/// <summary>
		/// layer images
		/// </summary>
		private List<LayerImageData> _images;
		/// <summary>
		/// x min axis value before expansion
		/// </summary>
		public double XMinBeforeExpansion
		{
			get { return _xMinBeforeExpansion; }
			set { _xMinBeforeExpansion = value; }
		}
		/// <summary>
		/// layer images
		/// </summary>
		public List<LayerImageData> Images
		{
			get { return _images; }
			// The setter accepts null, and later calls on Images would then throw.
			set { _images = value; }
		}

		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="capacity">list capacity</param>
		public LayerImageCollection(int capacity = 10)
		{
			// Capacity only presizes the list; a negative value throws.
			this.Images = new List<LayerImageData>(capacity);
		}

		/// <summary>
		/// Reverses the order of the layer images.
		/// </summary>
		internal void ReverseOrder()
		{
			// Reverses the list in place, so the layer added last is handled first; calling this
			// twice restores the original order and every holder of this list sees the change.
			Images.Reverse();
		}
	}
}
