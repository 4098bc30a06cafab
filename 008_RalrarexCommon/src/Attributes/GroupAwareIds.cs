namespace Ralrarex.Common.Attributes;

/// <summary>
/// The keys of the sensor-plugin groups (<see cref="RalrarexItemKeyAttribute"/>): each is its name.
/// </summary>
public static class GroupAwareIds
{
    public const string Switch1Group = nameof(Switch1Group);
    public const string Switch2Group = nameof(Switch2Group);
}
