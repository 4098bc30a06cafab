using System.Windows.Controls;

namespace Ralrarex.Visuals.Controls.Buttons;

/// <summary>
/// A plain button with a text as its content.
/// </summary>
public class TextButton : Button
{
}
