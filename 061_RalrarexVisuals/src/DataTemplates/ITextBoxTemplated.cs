namespace Ralrarex.Visuals.DataTemplates;

/// <summary>
/// Marks an item whose value is edited in a text box; a view picks the item's template by it.
/// </summary>
public interface ITextBoxTemplated
{
}
