/*
 * Converts points, sizes, border types and packed colors from the rendering definitions into the
 * charting and WPF types, copying fields one by one.
 */
using System.Windows;
using System.Windows.Media;
using ElvaRo.WPF.Charting;

internal static class ConversionExtensions
{
	internal static PointFloat ToChartType(this ElvaRo.RenderingDefinitions.PointFloat value)
	{
		return new PointFloat(value.X, value.Y);
	}

	internal static ElvaRo.RenderingDefinitions.PointFloat ToRenderingType(this PointFloat value)
	{
		return new ElvaRo.RenderingDefinitions.PointFloat(value.X, value.Y);
	}

	internal static PointInt ToChartType(this ElvaRo.RenderingDefinitions.PointInt value)
	{
		return new PointInt(value.X, value.Y);
	}

	internal static SizeInt ToChartType(this ElvaRo.RenderingDefinitions.SizeInt value)
	{
		return new SizeInt(value.Width, value.Height);
	}

	internal static BorderType ToChartType(this RenderingBorderType value)
	{
		// The cast maps by underlying number, not by member name.
		return (BorderType)value;
	}

	internal static PointFloat[] ToChartType(this ElvaRo.RenderingDefinitions.PointFloat[] value)
	{
		// The result has the input's length, so an empty array gives an empty array.
		PointFloat[] array = new PointFloat[value.Length];
		for (int num = 0; num < value.Length; num++)
		{
			array[num] = new PointFloat(value[num].X, value[num].Y);
		}
		return array;
	}

	internal static Color ToColor(this int value)
	{
		// The int is read as 32-bit ARGB, alpha in the highest byte.
		Color result = System.Drawing.Color.FromArgb(value).ToWpfColor();
		return result;
	}
}
