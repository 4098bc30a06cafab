using System.Windows.Controls;

namespace Ralrarex.Visuals.Controls
{
    /// <summary>
    /// The text box the dashboard's configuration views and IODD parameter tiles type values into.
    /// </summary>
    public class TextInput : TextBox
    {
    }
}
