/*
 * An immutable pair of display Text and its Value string, both set in the constructor.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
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
