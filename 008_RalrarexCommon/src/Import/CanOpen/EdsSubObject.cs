namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// A sub-object of an array or record, addressed by its parent's index and its sub-index.
/// </summary>
public class EdsSubObject : EdsObject, IEdsSubObject
{
    public EdsSubObject(IEdsObject parent, int subIndex) : base(parent.Index)
    {
        Parent = parent;
        SubIndex = subIndex;
    }

    public IEdsObject Parent { get; }

    public int SubIndex { get; }

    public override int Index => Parent.Index;

    public override IEdsObject Clone() => CloneFor(Parent);

    public EdsSubObject CloneFor(IEdsObject parent)
    {
        var clone = new EdsSubObject(parent, SubIndex);
        CopyTo(clone);
        return clone;
    }
}
