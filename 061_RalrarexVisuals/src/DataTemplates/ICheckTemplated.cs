namespace Ralrarex.Visuals.DataTemplates;

/// <summary>
/// Marks an item whose value is switched on or off with a check box; a view picks the item's template by it.
/// </summary>
public interface ICheckTemplated
{
}
