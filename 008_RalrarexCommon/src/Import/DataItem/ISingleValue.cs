namespace Ralrarex.Common.Import.DataItem;

/// <summary>
/// One named value of a value list, e.g. 0 "Off".
/// </summary>
public interface ISingleValue : IAbstractValue
{
    string Name { get; }

    bool IsNameExplicitlySet { get; }

    object Value { get; }
}
