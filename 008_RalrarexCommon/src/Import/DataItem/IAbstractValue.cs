namespace Ralrarex.Common.Import.DataItem;

/// <summary>
/// A named entry of a value list: a single value or a range of values.
/// </summary>
public interface IAbstractValue
{
    string Name { get; }

    bool IsNameExplicitlySet { get; }
}
