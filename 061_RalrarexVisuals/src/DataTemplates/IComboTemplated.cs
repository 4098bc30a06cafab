namespace Ralrarex.Visuals.DataTemplates;

/// <summary>
/// Marks an item whose value is chosen from a list of options; a view picks the item's template by it.
/// </summary>
public interface IComboTemplated
{
}
