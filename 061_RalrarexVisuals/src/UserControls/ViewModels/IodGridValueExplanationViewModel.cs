/*
 * Plain value and display-text pair for one entry of a grid cell's explanation list, with no
 * change notification.
 */
namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class IodGridValueExplanationViewModel
    {
        public IodGridValueExplanationViewModel(string value, string text)
        {
            Value = value;
            Text = text;
        }

        public string Value { get; set; }
        public string Text { get; set; }
    }
}
