/*
 * Immutable pair of row label and formatted value. ComplexRangeInfo leaves Text null when no name
 * was set explicitly.
 */
namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges
{
  public class RangeDescriptor
  {
    public RangeDescriptor(string text, string value)
    {
      Text = text;
      Value = value;
    }

    public string Text { get; }
    public string Value { get; }
  }
}
