/*
 * Shows the tile's available brushes as checkable color items and tracks the chosen brush. The
 * constructor starts from the data's selected color and checks items whose brush matches it by
 * EqualsBrush. SetColor then moves the check to the chosen item and updates Brush.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration
{
	public class TileColorConfigurationViewModel : PropertyChangedBase
	{
		public ObservableCollection<ColorItemViewModel> ColorItems { get; } = new ObservableCollection<ColorItemViewModel>();
		private Brush _brush;

		public TileColorConfigurationViewModel(TileConfigurationData data)
		{
			if (data is null)
				throw new ArgumentNullException(nameof(data));

			Brush = data.SelectedColor;
			foreach (var brush in data.Brushes)
			{
				ColorItems.Add(new ColorItemViewModel(brush));

				// If several brushes match the selected color, each matching item is checked.
				if (Brush.EqualsBrush(brush))
				{
					ColorItems.Last().IsChecked = true;
				}
			}
		}

		public Brush Brush
		{
			get => _brush;
			set => Set(ref _brush, value);
		}

		public void SetColor(object selectedItem)
		{
			// Anything other than a color item, including null, is ignored.
			if (!(selectedItem is ColorItemViewModel selectedColorItem)) return;

			Brush = selectedColorItem.Brush;
			foreach (var colorItem in ColorItems)
			{
				colorItem.IsChecked = colorItem.Equals(selectedColorItem);
			}
		}
	}
}
