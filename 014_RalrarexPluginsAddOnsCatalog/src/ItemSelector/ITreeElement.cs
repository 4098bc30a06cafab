namespace Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

/// <summary>
/// An element of the catalog tree: a product group (<see cref="TreeNode"/>) or a product
/// (<see cref="TreeLeaf"/>).
/// </summary>
public interface ITreeElement
{
}
