/*
 * Presents a caller-supplied collection of items as a node's children, so a menu node can be built
 * from an existing list rather than from generated contents.
 */
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;

namespace Ralrarex.Visuals.UserControls.Shared;

public class GenericMenuViewModel : IoddNodeItemViewModel
{
    private readonly ICollection<IIoddItem> _children;

    public GenericMenuViewModel(string name, ICollection<IIoddItem> children, IIoddItem parent = null, string indexColumnText = null, bool showVariableDescription = false) : base(name, parent, indexColumnText, showVariableDescription)
    {
        _children = children;
    }

    /// <summary>
    /// Hands back the same collection object given to the constructor, or null if null was passed.
    /// </summary>
    protected override IEnumerable<IIoddItem> GenerateChildren()
    {
        return _children;
    }
}
